/*
 * Base for composite conditions such as AndCondition, OrCondition and NotCondition. It turns
 * disable-on-finish off, so a finished composite stays enabled. It also re-sends enable or disable
 * to its children even when its own state is unchanged.
 */
using System.Xml;

namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// 逻辑条件
    /// </summary>
    public class LogicCondition : BaseEvent
    {
        public override bool IsEnable
        {
            get
            {
                return base.IsEnable;
            }
            protected set
            {
                // Re-running OnEnable with an unchanged value switches back on any children that
                // disabled themselves after finishing.
                if (IsEnable == value)
                {
                    if (value)
                    {
                        OnEnable();
                    }
                    else
                    {
                        OnDisable();
                    }
                }
                else
                {
                    base.IsEnable = value;

                }
            }
        }

        public LogicCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {
            //不应该在正常情况下设置为true
            _disableWhenFinish = false;
        }
        public override BaseEvent FromXml(XmlNode xml)
        {
            return base.FromXml(xml);
        }
    }
}
