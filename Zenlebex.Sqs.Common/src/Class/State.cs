/*
 * Defines the states an actor can be in: motion playback, waiting with optional movement and
 * rotation locks, death with optional revive, scripted movement, visual effects, and skill or
 * character cooldowns. StateManager keeps one reused instance each of the motion, waiting, death
 * and move states, rewrites their fields and drives their OnEnterState and OnLeaveState hooks. The
 * two cooldown classes expose remaining time derived from EndTime and Time.time.
 */
using System;
using UnityEngine;

namespace Zenlebex.Sqs.Common.Class
{
    public class MotionState : TimerState
    {
        Actor _actor;               // 不預期的 motion end 可能導致角色隱藏，因此playMotion時保存角色
        private MotionIDType _motionID;
        public MotionIDType MotionID 
        { 
            get
            {
                return _motionID;
            }
            // Assigning a new ID immediately plays it on the stored actor through OnEnterState;
            // the constructor writes the field directly, so constructing a MotionState plays
            // nothing.
            set
            {
                _motionID = value;
                OnEnterState(_actor);
            }
        }

        public MotionState(Actor actor, MotionIDType motionID, float duration) : base (duration)
        {
            StateType = STATE_TYPE.Motion;
            _motionID = motionID;
            _actor = actor;
        }

        /// <summary>
        /// Both hooks ignore the actor argument and act on the actor captured at construction.
        /// </summary>
        public override void OnEnterState(Actor actor)
        {
            _actor.PlayMotion(MotionID);
        }

        public override void OnLeaveState(Actor actor)
        {
            _actor.StopMotion();
        }
    }
    public class WaitingState : TimerState
    {
        public bool LockMove { get; set; }
        public bool LockRot { get; set; }
        public WaitingState(float duration, bool lockMove, bool lockRot) : base(duration)
        {
            StateType = STATE_TYPE.Waiting;
            LockMove = lockMove;
            LockRot = lockRot;
        }
    }
    public class DeathState : TimerState
    {
        public bool ReviveWhenLeave { get; set; }
        public DeathState(float duration, bool reviveWhenLeaveState) : base(duration)
        {
            StateType = STATE_TYPE.Death;
            ReviveWhenLeave = reviveWhenLeaveState;
        }

        /// <summary>
        /// Does nothing unless the actor is still dead, so a revived actor is neither passed to the
        /// base hook nor despawned. Without revive, non-player actors are despawned while players
        /// are left in place.
        /// </summary>
        public override void OnLeaveState(Actor actor)
        {
            if (!actor.IsDead)
                return;
            base.OnLeaveState(actor);
            if (!ReviveWhenLeave)
            {
                if (actor is Player)
                {
                    // do nothing...
                }
                else
                {
                    actor.DeSpawn();
                }
            }
        }
    }
    public class MoveState : TimerState
    {
        public enum MoveType
        {
            Sprint          = 0,
            SprintBack      = 1,
            Knockback       = 2,
        }
        public MoveType Type { get; set; }
        private float _distance;

        public float Distance 
        {
            get {
                return _distance;
            }
            // Speed is computed from whatever Duration holds at assignment, so Duration must be
            // set first. For example, a distance of 6 over a duration of 2 gives a speed of 3, and
            // a zero duration gives an infinite or NaN speed rather than an exception.
            set {
                _distance = value;
                Speed = _distance / Duration;
            }
        }
        public bool IsCloseCollider { get; set; }
        public float Speed { get; private set; }

        public MoveState(MoveType type, float distance, float duration) : base(duration)
        {
            StateType = STATE_TYPE.Move;
            Distance = distance;
            Type = type;
            IsCloseCollider = true;
        }
    }

    /// <summary>
    /// Carries only an effect ID and a stop flag and overrides no hook, so its enter, update and
    /// leave behaviour all come from BaseState.
    /// </summary>
    public class EffectState : BaseState
    {
        public string EffectID { get; private set; }
        public bool StopAtTime { get; private set; }
        
        public EffectState(string effectID, float duration, bool stopAtTime) : base(duration)
        {
            EffectID = effectID;
            StopAtTime = stopAtTime;
        }
    }

    public class CDTimeState : BaseState
    {
        public int SkillID { get; set; }
        public float CD
        {
            // Remaining cooldown in seconds, clamped so it never goes below zero: with EndTime
            // 12.5 and Time.time 10 it is 2.5, and once EndTime has passed it stays 0.
            get
            {
                float cd = EndTime - Time.time;
                if (cd < 0)
                    cd = 0;
                return cd;
            }
        }

        public float CDRatio
        {
            // Share of the cooldown still remaining: 2.5 seconds left of a 5 second Duration gives
            // 0.5.
            get
            {
                return CD / Duration;
            }
        }
        public CDTimeState(int skillID, float duration) : base(duration)
        {
            SkillID = skillID;
        }
    }
    public class CharacterCDTimeState : BaseState
    {
        public ulong CharID { get; set; }
        public float CD
        {
            get
            {
                float cd = EndTime - Time.time;
                if (cd < 0)
                    cd = 0;
                return cd;
            }
        }
        public float CDRatio
        {
            get
            {
                return CD / Duration;
            }
        }
        public CharacterCDTimeState(ulong charID, float duration) : base(duration)
        {
            CharID = charID;
        }
    }
}
