/*
 * Runs a timed wait step. FromXml reads the duration and the skip flag. ProcessAction then adds
 * Update to EventSystem's per-frame callbacks. Each Update adds the frame delta until the total
 * reaches the duration, and then the action marks itself finished and removes the callback. Reset
 * and Remove also remove the callback, but only after ProcessAction has run.
 */
using System.Collections.Generic;
using System.Xml;

namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// 等待Action
    /// 说明：每帧增加帧时间，达到Time后完成
    /// 如果需要跳过,那么CanSkip=True,Skip的时候_passedTime=_time,then finish
    /// </summary>
    public class WaitAction : BaseAction
    {
        /// <summary>
        /// Same units as the delta passed to Update. It stays at 0 without a Time attribute, so the
        /// first Update finishes.
        /// </summary>
        float _time;

        float _passedTime = 0f;

        public WaitAction(BaseEvent ownEvent) : base(ownEvent)
        {
        }

        public override BaseAction FromXml(XmlNode node)
        {
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.Name)
                {
                    case "Time":
                        _time = float.Parse(attr.Value);
                        break;
                    case "CanSkip":
                        _canSkip = bool.Parse(attr.Value);
                        break;
                }
            }
            return base.FromXml(node);
        }

        protected override void Update(float delta)
        {
            if (_isSkip)
            {
                // A skip jumps the elapsed time to the duration, and the delta added next keeps it
                // at or above it. For example, Time 2 and delta 0.016 give 2.016, so the action
                // finishes this frame.
                this._passedTime = this._time;
            }
            this._passedTime = this._passedTime + delta;
            if (_passedTime >= _time)
            {
                //finish
                IsFinish = true;
                EventSystem.RemoveUpdateCallbacks(this.Update);
            }
        }

        public override void ProcessAction()
        {
            EventSystem.AddUpdateCallbacks(this.Update);
            this._isProcessing = true;
        }

        public override void Reset()
        {
            if (this._isProcessing)
            {
                EventSystem.RemoveUpdateCallbacks(this.Update);
            }
            // Only progress is cleared, and _time from FromXml is kept, so a rerun waits the same
            // duration.
            this._passedTime = 0f;
            this._isProcessing = false;
            this.IsFinish = false;
        }

        public override void Remove()
        {
            if (this._isProcessing)
            {
                EventSystem.RemoveUpdateCallbacks(this.Update);
            }

            base.Remove();
        }
    }
}
