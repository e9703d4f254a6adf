/*
 * Logic condition that inverts a single child: it is satisfied while its child is not.
 */
using System.Xml;
using System.Collections.Generic;
using Zenlebex.Sqs.Common;
using Zenlebex.Framework.Logging;
namespace Zenlebex.Sqs.Common
{
    public class NotCondition:LogicCondition
    {
        public NotCondition(BaseEvent ownEvent)
           : base(ownEvent)
        {

        }
        public override BaseEvent FromXml(XmlNode xml)
        {
            // A wrong child count is only logged. Loading continues and keeps the first child for
            // which the loader returns a non-null event.
            if (xml.ChildNodes.Count != 1)
            {
                CommonLogger.Error("[NotCondition.FromXml] Not condition should have exactly one child condition, please check.");
            }
            List<BaseEvent> list = new List<BaseEvent>();
            //通用的事件列表加载，只需返回Condition或执行Action即可
            for (int i = 0; i < xml.ChildNodes.Count; i++)
            {
                BaseEvent baseEvent = EventSystem.LoadChildFromXml(xml.ChildNodes[i], this);
                if (baseEvent != null)
                {
                    list.Add(baseEvent);
                    //not条件只有一个子条件
                    break;
                }
            }
            _children = list.ToArray();
            return this;
        }
        /// <summary>
        /// With no children the flag stays true. Otherwise a satisfied child makes this false; for
        /// example, a satisfied level child leaves the NOT unsatisfied.
        /// </summary>
        public override bool CheckSatisfied()
        {
            bool flag = true;
            for (int i = 0; i < Children.Length; i++)
            {
                if (Children[i].CheckSatisfied())
                {
                    flag = false;
                    break;
                }
            }

            IsSatisfied = flag;
            return IsSatisfied;
        }
    }
}
