
/*
 * Models a timed state: setting Duration stamps the start at the current Unity game time and
 * derives the end time, and the enter and leave hooks pass the state to the actor.
 */
namespace Zenlebex.Sqs.Common.Class
{
    public class BaseState
    {
        /// <summary>
        /// 持续时间(s)
        /// </summary>
        private float _duration;
        private float _startTime;
        private float _endTime;
        /// <summary>
        /// Setting restarts the window: a duration of 5 set at time 10 gives start 10 and end 15.
        /// </summary>
        public virtual float Duration
        {
            get
            {
                return this._duration;
            }
            set
            {
                this._duration = value;
                this._startTime = UnityEngine.Time.time;
                this._endTime = this._startTime + this._duration;
            }
        }


        public float StartTime
        {
            get { return this._startTime; }
        }

        public float EndTime
        {
            get { return this._endTime; }
        }

        public BaseState(float duration)
        {
            // Assigns through the property so construction also stamps the start and end times.
            this.Duration = duration;
        }


        public virtual void OnEnterState(Actor actor)
        {
            actor.EnterState(this);
        }

        public virtual void OnUpdateState(Actor actor, float delta)
        {
            
        }

        /// <summary>
        /// Overrides that skip the base call never notify the actor.
        /// </summary>
        public virtual void OnLeaveState(Actor actor)
        {
            actor.LeaveState(this);
        }
    }
}
