/*
 * Tracks and advances the states attached to one actor: four reusable timer states (death, motion,
 * move, waiting), buffs keyed by ID and built from BuffsAttributeData, and a plain list of effect
 * states. A timer state or buff counts as active only while its key sits in the matching index
 * list. The setters call OnLeaveState on a running instance, rewrite its fields and then call
 * OnEnterState. Update, called once per frame, ends expired states with OnLeaveState, removes
 * them, and passes the frame delta to the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlebex.Sqs.Common.AttributeDatas;

namespace Zenlebex.Sqs.Common.Class
{
    public class StateManager
    {
        private Actor _actor;

        /// <summary>
        /// Holds all four timer states from construction on, whether running or not;
        /// _timerStateIndices decides which are running and the order Update visits them.
        /// </summary>
        private Dictionary<TimerState.STATE_TYPE, TimerState> _timerStates = new Dictionary<TimerState.STATE_TYPE, TimerState>();
        private MotionState _motionState;
        private WaitingState _waitingState;
        private DeathState _deathState;
        private MoveState _moveState;

        private MotionIDType _initDefaultType = MotionIDType.LastType;
        private List<EffectState> _effectStates = new List<EffectState>();
        /// <summary>
        /// Buff instances keyed by buff ID; _buffStateIndices lists the same IDs in the order they
        /// were first added, and the loops walk that list.
        /// </summary>
        private Dictionary<int, BuffState> _buffStates = new Dictionary<int, BuffState>();

        private List<TimerState.STATE_TYPE> _timerStateIndices = new List<TimerState.STATE_TYPE>();
        private List<int> _buffStateIndices = new List<int>();

        /// <summary>
        /// Returns the same dictionary the manager uses, not a copy; entries changed through it
        /// bypass _buffStateIndices.
        /// </summary>
        public Dictionary<int, BuffState> BuffStatesIter { 
            get {
                return _buffStates;
            }
        }

        public StateManager(Actor actor)
        {
            _actor = actor;
            Init();
        }

        private void Init()
        {
            _motionState = new MotionState(_actor, _initDefaultType, 0.0f);
            _waitingState = new WaitingState(0.0f, false, false);
            _deathState = new DeathState(0.0f, false);
            _moveState = new MoveState(MoveState.MoveType.Sprint, 0.0f, 0.0f);

            _timerStates.Add(TimerState.STATE_TYPE.Death, _deathState);
            _timerStates.Add(TimerState.STATE_TYPE.Motion, _motionState);
            _timerStates.Add(TimerState.STATE_TYPE.Move, _moveState);
            _timerStates.Add(TimerState.STATE_TYPE.Waiting, _waitingState);
        }

        public void InterruptStates()
        {
            // Waiting is always cut short, while a motion is stopped only when its ID, as an int,
            // is 10 or below; higher motion IDs keep running.
            if(_timerStateIndices.Contains(TimerState.STATE_TYPE.Waiting))
            {
                _timerStateIndices.Remove(TimerState.STATE_TYPE.Waiting);
                _waitingState.OnLeaveState(_actor);
            }
            if(_timerStateIndices.Contains(TimerState.STATE_TYPE.Motion))
            {
                if((int)_motionState.MotionID <= 10)
                {
                    _motionState.OnLeaveState(_actor);
                    _timerStateIndices.Remove(TimerState.STATE_TYPE.Motion);
                }
            }
        }    
        /// <summary>
        /// Leaves each active timer state in activation order before clearing the list, then ends
        /// all buffs and effects. A running DeathState goes through its own leave rule, which can
        /// despawn a dead non-player actor.
        /// </summary>
        public void ClearAllStates()
        {
            var indicesCount = _timerStateIndices.Count;
            for (int i = 0; i < indicesCount; ++i)
            {
                _timerStates[_timerStateIndices[i]].OnLeaveState(_actor);
            }
            _timerStateIndices.Clear();
            
            ClearAllBuffState();
            ClearAllEffectState();
        }

        #region BuffState
        /// <summary>
        /// Returns false and changes nothing when the ID has no BuffsAttributeData entry. An
        /// already active buff is left and replaced by a fresh instance with its full configured
        /// duration, keeping its original place in the index list. A new ID is appended.
        /// </summary>
        public bool AddBuffState(int buffID)
        {
            BuffsAttributeData buffsAttributes;
            if (!Zenlebex.Framework.BaseData<int, BuffsAttributeData>.Data.TryGetValue(buffID, out buffsAttributes))
            {
                Zenlebex.Framework.Logging.CommonLogger.Error("BuffsAttributeData have no key. ID: " + buffID);
                return false;
            }

            if(_buffStateIndices.Contains(buffID))
            {
                _buffStates[buffID].OnLeaveState(_actor);
            }
            else
            {
                _buffStateIndices.Add(buffID);
            }

            var buffState = new BuffState(buffID, buffsAttributes.Duration);
            _buffStates[buffID] = buffState;
            buffState.OnEnterState(_actor);
            return true;
        }

        /// <summary>
        /// Works like the overload above, except that the new BuffState also receives the bullet.
        /// </summary>
        public bool AddBuffState(int buffID, BulletCommon bullet)
        {
            BuffsAttributeData buffsAttributes;
            if (!Zenlebex.Framework.BaseData<int, BuffsAttributeData>.Data.TryGetValue(buffID, out buffsAttributes))
            {
                Zenlebex.Framework.Logging.CommonLogger.Error("BuffsAttributeData have no key. ID: " + buffID);
                return false;
            }

            if (_buffStateIndices.Contains(buffID))
            {
                _buffStates[buffID].OnLeaveState(_actor);
            }
            else
            {
                _buffStateIndices.Add(buffID);
            }
            
            var buffState = new BuffState(buffID, buffsAttributes.Duration, bullet);
            _buffStates[buffID] = buffState;
            buffState.OnEnterState(_actor);
            return true;
        }

        // 清除 BuffByPurify
        public void ClearBuffStateByPurify(int purify)
        {
            // After each removal the index steps back and the bound shrinks, so the element that
            // slides into the freed slot is checked too. With IDs [4, 7, 9] where 4 and 7 match, 4
            // is removed at slot 0, 7 moves there and is removed next, then 9 is checked at slot
            // 0.
            var indicesCount = _buffStateIndices.Count;
            for (int i = 0; i < indicesCount; i++)
            {
                var buffState = _buffStates[_buffStateIndices[i]];
                if( buffState.BuffsAttributes.Purify == purify)
                {
                    buffState.OnLeaveState(_actor);
                    _buffStates.Remove(_buffStateIndices[i]);
                    _buffStateIndices.RemoveAt(i--);
                    indicesCount--;
                }
            }
        }

        /// <summary>
        /// An unknown ID is a no-op; the ID is dropped from the index list even when no instance is
        /// stored for it.
        /// </summary>
        public void ClearBuffState(int buffID)
        {
            BuffState buffState;
            if (_buffStates.TryGetValue(buffID, out buffState))
            {
                buffState.OnLeaveState(_actor);
                _buffStates.Remove(buffID);
            }
            _buffStateIndices.Remove(buffID);
        }

        public void ClearAllBuffState()
        {
            var indicesCount = _buffStateIndices.Count;
            for (int i = 0; i < indicesCount; ++i)
            {
                _buffStates[_buffStateIndices[i]].OnLeaveState(_actor);
            }
            _buffStates.Clear();
            _buffStateIndices.Clear();
        }
        #endregion
        #region TimerState
        /// <summary>
        /// A running motion is left only when the new ID, compared as ints, is at least the current
        /// one; a lower ID replaces it without OnLeaveState. Assigning MotionID already plays the
        /// motion through the property setter, before the new Duration is stored. The explicit
        /// OnEnterState then enters it with that duration. Always returns true.
        /// </summary>
        public bool SetMotionState(MotionIDType motionID, float duration)
        {
            if (_timerStateIndices.Contains(TimerState.STATE_TYPE.Motion))
            {
                if ((int)motionID >= (int)_motionState.MotionID)
                {
                    _motionState.OnLeaveState(_actor);
                }
            }
            else
            {
                _timerStateIndices.Add(TimerState.STATE_TYPE.Motion);
            }
            _motionState.MotionID = motionID;
            _motionState.Duration = duration;
            _motionState.OnEnterState(_actor);
            return true;
        }

        public void ClearMotionState()
        {
            if (_timerStateIndices.Contains(TimerState.STATE_TYPE.Motion))
            {
                _motionState.OnLeaveState(_actor);
                _timerStateIndices.Remove(TimerState.STATE_TYPE.Motion);
            }
        }

        /// <summary>
        /// Restarts waiting: a running wait is left first, and the new duration and locks are
        /// stored before OnEnterState sees them.
        /// </summary>
        public bool SetWaitingState(float duration, bool lockMove, bool lockRot)
        {
            if (_timerStateIndices.Contains(TimerState.STATE_TYPE.Waiting))
            {
                _timerStates[TimerState.STATE_TYPE.Waiting].OnLeaveState(_actor);
            }
            else
            {
                _timerStateIndices.Add(TimerState.STATE_TYPE.Waiting);
            }
            _waitingState.Duration = duration;
            _waitingState.LockMove = lockMove;
            _waitingState.LockRot = lockRot;
            _waitingState.OnEnterState(_actor);
            return true;
        }

        public bool SetDeathState(float duration, bool revive)
        {
            // ClearAllStates empties the timer index list, so the check below always succeeds and
            // death is always entered afresh, after its duration and revive flag are stored.
            ClearAllStates();

            _deathState.Duration = duration;
            _deathState.ReviveWhenLeave = revive;
            if (!_timerStateIndices.Contains(TimerState.STATE_TYPE.Death))
            {
                _timerStateIndices.Add(TimerState.STATE_TYPE.Death);
                _deathState.OnEnterState(_actor);
            }
            return true;
        }

        public bool SetMoveState(MoveState.MoveType type, float distance, float duration, bool isCloseCollider = true)
        {
            // A running move is never overridden; the call reports false and keeps the current
            // move.
            if (_timerStateIndices.Contains(TimerState.STATE_TYPE.Move))
            {
                return false;
            }

            // Duration is set before Distance because the Distance setter divides by Duration to
            // derive Speed.
            _moveState.Duration = duration;
            _moveState.Distance = distance;
            _moveState.IsCloseCollider = isCloseCollider;
            _moveState.Type = type;

            _timerStateIndices.Add(TimerState.STATE_TYPE.Move);
            _moveState.OnEnterState(_actor);
            return true;
        }


        /// <summary>
        /// Reports only active states: an idle state yields false and a null out value, even though
        /// its instance exists in _timerStates.
        /// </summary>
        public bool GetTimerState(TimerState.STATE_TYPE stateID, out TimerState timerState)
        {
            timerState = null;
            if (_timerStateIndices.Contains(stateID))
                return _timerStates.TryGetValue(stateID, out timerState);
            else
                return false;
        }
        #endregion
        #region EffectState
        /// <summary>
        /// There is no duplicate check: each call appends, so the same instance added twice is
        /// updated and left twice.
        /// </summary>
        public bool AddEffectState(EffectState state)
        {
            _effectStates.Add(state);
            state.OnEnterState(_actor);
            return true;
        }

        public void ClearAllEffectState()
        {
            foreach (var item in _effectStates)
            {
                item.OnLeaveState(_actor);
            }
            _effectStates.Clear();
        }
        #endregion

        public void Update()
        {
            // Time.time is read once, so every state in this frame is compared against the same
            // instant.
            var time = Time.time;
            var deltaTime = Time.deltaTime;

            #region BuffState
            var indicesCount = _buffStateIndices.Count;
            var i = 0;
            for (; i < indicesCount && i >= 0 && indicesCount >= 0; i++)
            {
                int index = _buffStateIndices[i];

                var buffState = _buffStates[index];
                // Buffs are updated before the expiry test, so a buff gets its last update in the
                // frame it expires. Timer and effect states below are updated only when they are
                // not expiring.
                buffState.OnUpdateState(_actor, deltaTime);

                if (buffState.EndTime <= time)
                {
                    buffState.OnLeaveState(_actor);
                    _buffStates.Remove(index);
                    // OnLeaveState runs before the removal, so the bounds check keeps RemoveAt
                    // from throwing if the list shrank meanwhile. Stepping i back re-examines the
                    // element shifted into the freed slot.
                    if (i < _buffStateIndices.Count)
                    {
                        _buffStateIndices.RemoveAt(i--);
                        indicesCount--;
                    }
                }
            }
            #endregion
            #region TimerState
            indicesCount = _timerStateIndices.Count;
            i = 0;
            for (; i < indicesCount && i >= 0 && indicesCount >= 0; i++)
            {
                var type = _timerStateIndices[i];

                var timerState = _timerStates[type];
                // States with IsLoop set never expire here and keep receiving updates until
                // another call removes them.
                if ((!timerState.IsLoop) && timerState.EndTime <= time)
                {
                    timerState.OnLeaveState(_actor);
                    if (i < _timerStateIndices.Count)
                    {
                        _timerStateIndices.RemoveAt(i--);
                        indicesCount--;
                    }
                }
                else
                {
                    timerState.OnUpdateState(_actor, deltaTime);
                }
            }
            #endregion
            #region EffectState
            indicesCount = _effectStates.Count;
            i = 0;
            for (; i < indicesCount && i >= 0 && indicesCount >= 0; i++)
            {
                if (_effectStates[i].EndTime <= time)
                {
                    _effectStates[i].OnLeaveState(_actor);
                    if (i < _effectStates.Count)
                    {
                        _effectStates.RemoveAt(i--);
                        indicesCount--;
                    }
                }
                else
                {
                    _effectStates[i].OnUpdateState(_actor, deltaTime);
                }
            }
            #endregion
        }

     }
}
