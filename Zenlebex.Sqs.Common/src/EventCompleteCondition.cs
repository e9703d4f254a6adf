/*
 * Leaf condition that becomes satisfied when a completion notice arrives for the configured event
 * name while it is enabled. Nothing here sets it back to false except a reset, and by default it
 * unregisters itself once satisfied, because finishing disables it.
 */
using System.Xml;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Common
{
    public class EventCompleteCondition : BaseCondition
    {
        private string _eventName;
        public EventCompleteCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {
        }

        public override BaseEvent FromXml(XmlNode xml)
        {
            _children = null;
            _eventName = xml.Attributes["EventName"].Value;
            return this;
        }

        private void OnEventComplete(string eventName)
        {
            if (eventName == _eventName)
            {
                IsSatisfied = true;
            }
        }
        protected override void OnEnable()
        {
            EventCenter.RegisterEventCompleteEvent(_eventName, OnEventComplete);
        }
        protected override void OnDisable()
        {
            EventCenter.DeregisterEventCompleteEvent(_eventName, OnEventComplete);
        }
    }
}
