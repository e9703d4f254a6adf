/*
 * Base for leaf conditions. Reset only clears the satisfied flag, through the setter so the
 * unsatisfied callback still runs. Remove disables the condition first, so a derived OnDisable can
 * unregister listeners before the base teardown.
 */
using System.Collections.Generic;

namespace Zenlebex.Sqs.Common
{
    public class BaseCondition : BaseEvent
    {
        public BaseCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {
        }
        public override void Reset()
        {
            IsSatisfied = false;
        }
        public override void Remove()
        {
            if (IsEnable)
            {
                IsEnable = false;
            }
            base.Remove();
        }
        public enum ComparisonOperator
        {
            Greater,    //大于
            GreaterOrEqual, //大于等于
            Equal,  //等于
            LesserOrEqual,  //小于等于
            Lesser  //小于
        }
    }
}
