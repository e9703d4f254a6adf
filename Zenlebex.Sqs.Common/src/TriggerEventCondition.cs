/*
 * Leaf condition that counts events from a named trigger until Count is reached. For a Stay
 * target, a stay counts only once it lasts at least Time, and only once per visit, with an Exit
 * re-arming it. For any other target, each matching event counts.
 */
using System;
using System.Xml;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Common
{
    public class TriggerEventCondition:BaseCondition
    {
		private string _triggerName;
		private InteractionManager.TriggerEvent _targetEventType;
        private float _time;
        
		private int _count;
		//触发Trigger，组合事件的成功是以Enter/Exit复合成功作为衡量，Stay本身不作为复合事件的衡量
        private bool _hasExited = true;
        private int _completeTime = 0;
        public TriggerEventCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {
        }

        public override BaseEvent FromXml(XmlNode xml)
        {
            _children = null;
            _triggerName = xml.Attributes["TriggerName"].Value;
            _targetEventType = (InteractionManager.TriggerEvent)System.Enum.Parse(typeof(InteractionManager.TriggerEvent), xml.Attributes["TargetEventType"].Value);
            _time = float.Parse(xml.Attributes["Time"].Value);
            _count = int.Parse(xml.Attributes["Count"].Value);
            return this;
        }
        public override void Reset()
        {
            // _hasExited starts true so that the first long-enough stay after a reset counts.
            _hasExited = true;
            _completeTime = 0;
            base.Reset();
        }
        private void OnTriggerEventRaised(string name, InteractionManager.TriggerEvent triggerEvent, float time)
        {
			// Events from other triggers are ignored.
			if(name!=_triggerName)
			{
				return;
			}
			if(_targetEventType ==InteractionManager.TriggerEvent.Stay)
			{
                if (triggerEvent == InteractionManager.TriggerEvent.Exit)
                {
                    _hasExited = true;
                }
                if (triggerEvent == InteractionManager.TriggerEvent.Stay)
                {
                    if (time < _time)
                    {
                        return;
					}
                    //离开后再进入算一次成功；
                    if (_hasExited)
                    {
                        _completeTime++;
                        _hasExited = false;
                    }
                }
			}
			else if(triggerEvent ==_targetEventType)
			{
				_completeTime++;
			}
			// Example with Time 2 and Count 2: a stay reported at 1.5 is ignored and one at 2.5
			// counts. Further stays then wait for an Exit, and the next stay of 2 or more
			// satisfies the condition.
			if(_completeTime>=_count)
			{
				IsSatisfied = true;
			}			
        }
        protected override void OnEnable()
        {
            EventCenter.RegisterTriggerEvent(_triggerName, OnTriggerEventRaised);
        }
        protected override void OnDisable()
        {
            EventCenter.DeregisterTriggerEvent(_triggerName, OnTriggerEventRaised);
        }
    }
}
