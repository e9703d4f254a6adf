/*
 * Base for timed states that stores a category and marks any negative duration as looping.
 */
using UnityEngine;

namespace Zenlebex.Sqs.Common.Class
{
    public class TimerState : BaseState
    {
        /// <summary>
        /// Category of a timed state.
        /// </summary>
        public enum STATE_TYPE
        {
            Waiting,
            Death,
            Motion,
            Move
        }

        public STATE_TYPE StateType { get; protected set; }

        public bool IsLoop { get; protected set; }

        public override float Duration
        {
            get
            {
                return base.Duration;
            }
            set
            {
                base.Duration = value;
                // A negative duration such as -1 makes IsLoop true; 0 or more makes it false.
                IsLoop = value < 0 ? true : false;
            }
        }

        public TimerState(float duration)
            : base(duration)
        {

        }
    }
}
