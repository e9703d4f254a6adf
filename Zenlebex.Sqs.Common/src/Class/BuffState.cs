/*
 * Applies a buff from a BuffsAttributeData row to a Character for the life of a timed state. Init
 * copies the row's flags and timing at construction, OnEnterState adds stat deltas and records
 * each amount in a public field, and OnLeaveState subtracts those same recorded amounts. When the
 * row has a Dot interval, OnUpdateState applies the HP change once per interval until its own life
 * counter runs out. If the lookup fails the buff is marked not ready, and all three hooks skip
 * their own work but still call the base implementation.
 */
using System.Collections.Generic;
using Zenlebex.Framework.Logging;
using Zenlebex.Sqs.Common.AttributeDatas;

namespace Zenlebex.Sqs.Common.Class
{
    /// <summary>
    /// Actors that are not a Character get none of the buff effects, only the base timer behaviour.
    /// </summary>
    public class BuffState : TimerState
    {
        /// <summary>
        ///     Buff 属性ID
        /// </summary>
        private int _buffID;
        public int BuffID
        {
            get { return _buffID; }
        }

        private BuffsAttributeData _buffsAttributes;
        public BuffsAttributeData BuffsAttributes
        {
            get { return _buffsAttributes; }
        }

        private bool _buffReady;
        public bool BuffReady
        {
            get { return _buffReady; }
        }

        /// <summary>
        /// Null when built with the two-argument constructor; passed to every Hurt call as the
        /// cause.
        /// </summary>
        private BulletCommon _causeBullet;

        /// <summary>
        /// Amounts actually applied on entry; they stay 0 for branches not taken, so subtracting
        /// them on leave has no effect there.
        /// </summary>
        public int ATKConAdded = 0;
        public int ATKPerAdded = 0;
        public int DEFConAdded = 0;
        public int DEFPerAdded = 0;

        /// <summary>
        /// Set only by the one-shot HP change in OnEnterState, not by periodic ticks.
        /// </summary>
        public bool IsHPBuf = false; 
        public int HPAdded = 0;

        public float SPDAdded = 0;
        public int CriRateConAdded = 0;
        public int CriRatePerAdded = 0;
        public int CriDmgConAdded = 0;
        public int CriDmgPerAdded = 0;
        /// <summary>
        /// 免疫
        /// </summary>
        private int _immunity = 0;
        private bool _isDaze = false;
        public bool IsInvincible = false;
        /// <summary>
        /// buff any time attribute
        /// </summary>
        private float _bufFrequency = -1;
        /// <summary>
        /// Time left until the next tick; starts at a full interval, so the first tick comes one
        /// interval after entry.
        /// </summary>
        private float _nextBufRemainingTime = 0;
        /// <summary>
        /// buf最大剩余时间
        /// </summary>
        private float _buffLifeTime = 0f;
        public BuffState(int bufID, float duration) : base(duration)
        {
            Init(bufID);
        }

        public BuffState(int bufID, float duration, BulletCommon causeBullet) : base(duration)
        {
            _causeBullet = causeBullet;
            Init(bufID);
        }

        private void Init(int bufID)
        {
            // On a miss, BuffID and the other fields keep their defaults and _buffReady stays
            // false.
            if (!BuffsAttributeData.Data.TryGetValue(bufID, out _buffsAttributes))
            {
                CommonLogger.Error("BuffsAttributeData have no key. ID: " + bufID);
                _buffReady = false;
                return;
            }
            _buffID = bufID;
            _isDaze = _buffsAttributes.Daze;
            IsInvincible = _buffsAttributes.Invincible;
            _bufFrequency = _buffsAttributes.Dot;
            _nextBufRemainingTime = _bufFrequency;
            _immunity = _buffsAttributes.Immunity;
            _buffLifeTime = _buffsAttributes.Duration;
            _buffReady = true;
        }

        private void DeInit()
        {
            _buffReady = false;
        }

        public override void OnEnterState(Actor actor)
        {
            if (_buffReady)
            {
                var character = actor as Character;
                if (character != null)
                {
                    // Reference count per immunity key: each entering buff with the same key adds
                    // one, and OnLeaveState removes one.
                    if (_immunity > 0)
                    {
                        int immunityCount = 0;
                        if (character.ImmunityBuffs.TryGetValue(_immunity, out immunityCount))
                            character.ImmunityBuffs[_immunity] = ++immunityCount;
                        else
                            character.ImmunityBuffs.Add(_immunity, ++immunityCount);
                    }
                    
                    // Flat ATK wins when non-zero; otherwise the percent value is added, even if
                    // it is 0.
                    if (_buffsAttributes.ATKAdd != 0)
                    {
                        ATKConAdded = _buffsAttributes.ATKAdd;
                        character.ATKEnhancedCon += ATKConAdded;
                    }
                        
                    else
                    {
                        ATKPerAdded = _buffsAttributes.ATKPlus;
                        character.ATKEnhancedPer += ATKPerAdded;
                    }
                    // With no Dot interval the HP change is applied once on entry instead of per
                    // tick.
                    if (_buffsAttributes.Dot == 0)
                    {
                        if (_buffsAttributes.HPAdd != 0)
                        {
                            HPAdded = _buffsAttributes.HPAdd;
                            // Caps the gain at the missing HP: HP 900, MaxHP 1000, HPAdd 300 gives
                            // HPAdded 100.
                            if (character.HP + HPAdded > character.MaxHP)
                            {
                                HPAdded = character.MaxHP - character.HP;
                            }
                            character.Hurt(HPAdded, _causeBullet, true);
                            IsHPBuf = true;
                        }
                        else if (_buffsAttributes.HPPlus != 0)
                        {
                            // HPPlus is in units of 1/10000 of MaxHP: HPPlus 500 with MaxHP 2000
                            // gives 0.05 × 2000 = 100, then the same cap applies.
                            float percent = _buffsAttributes.HPPlus / 10000f;
                            HPAdded = (int)(percent * character.MaxHP);
                            if (character.HP + HPAdded > character.MaxHP)
                            {
                                HPAdded = character.MaxHP - character.HP;
                            }
                            character.Hurt(HPAdded, _causeBullet, true);
                            IsHPBuf = true;
                        }
                    }

                    if (_buffsAttributes.DEFAdd != 0)
                    {
                        DEFConAdded = _buffsAttributes.DEFAdd;
                        character.DEFEnhancedCon += DEFConAdded;
                    }
                        
                    else
                    {
                        DEFPerAdded = _buffsAttributes.DEFPlus;
                        character.DEFEnhancedPer += DEFPerAdded;
                    }
                    if (_buffsAttributes.SPDPlus != 0f)
                    {
                        SPDAdded = _buffsAttributes.SPDPlus;
                        character.SpeedEnhanced += SPDAdded;
                    }
                    if (_buffsAttributes.CriRateAdd != 0)
                    {
                        CriRateConAdded = _buffsAttributes.CriRateAdd;
                        // The flat crit rate is stored in units of 1/10000, so CriRateAdd 500 adds
                        // 0.05; the crit damage branch below scales the same way.
                        character.CriRateEnhancedCon += CriRateConAdded / 10000.0f;
                    }
                    else
                    {
                        CriRatePerAdded = _buffsAttributes.CriRatePlus;
                        character.CriRateEnhancedPer += CriRatePerAdded;
                    }

                    if (_buffsAttributes.CriDmgAdd != 0)
                    {
                        CriDmgConAdded = _buffsAttributes.CriDmgAdd;
                        character.CriDamageEnhancedCon += CriDmgConAdded / 10000.0f;
                    }
                    else
                    {
                        CriDmgPerAdded = _buffsAttributes.CriDmgPlus;
                        character.CriDamageEnhancedPer += CriDmgPerAdded;
                    }

                    if (_buffsAttributes.Daze == true)
                    {
                        // _isDaze mirrors the row's Daze flag, so this passes true.
                        character.SetDaze(_isDaze);
                    }
                    if (_buffsAttributes.Invincible)
                    {
                        character.LockInvincible();
                    }

                    if (_buffsAttributes.Purify > 0)
                    {
                        //purify
                        character.RemoveBuffByPurify(_buffsAttributes.Purify);
                    }
                }
            }

            // Runs whether or not the buff is ready.
            base.OnEnterState(actor);
        }

        public override void OnUpdateState(Actor actor, float delta)
        {
            if (_buffReady)
            {
                if (_bufFrequency > 0)
                {
                    // Example with interval 1, life 3 and a 2.5 s frame: remaining time goes to
                    // -1.5, the first pass ticks and lowers life to 2, the second ticks and lowers
                    // it to 1, then 0.5 s left over takes life to 0.5.
                    _nextBufRemainingTime -= delta;
                    float leftdelta = delta;
                    // The life check ends the ticks once life is used up, even when several
                    // intervals have passed.
                    while (_nextBufRemainingTime <= 0 && _buffLifeTime > 0)
                    {
                        //计算掉血
                        if (leftdelta > _bufFrequency)
                        {
                            _buffLifeTime -= _bufFrequency;
                            leftdelta -= _bufFrequency;
                        }
                        else
                        {
                            _buffLifeTime -= leftdelta;
                            leftdelta = 0;
                        }

                        var character = actor as Character;
                        if (character != null)
                        {
                            if (_buffsAttributes.HPAdd != 0)
                            {
                                HPAdded = _buffsAttributes.HPAdd;
                                if (character.HP + HPAdded > character.MaxHP)
                                {
                                    HPAdded = character.MaxHP - character.HP;
                                }
                                character.Hurt(HPAdded, _causeBullet, true);
                            }
                            else
                            {
                                float percent = _buffsAttributes.HPPlus / 10000f;
                                HPAdded = (int)(percent * character.MaxHP);
                                if (character.HP + HPAdded > character.MaxHP)
                                {
                                    HPAdded = character.MaxHP - character.HP;
                                }
                                character.Hurt(HPAdded, _causeBullet, true);
                            }
                        }

                        // Adds one interval per tick, so a long frame yields one tick for each
                        // interval it spans.
                        _nextBufRemainingTime += _bufFrequency;
                        if (_nextBufRemainingTime > 0 && leftdelta > 0)
                        {
                            _buffLifeTime -= leftdelta;
                        }

                    }
                }
            }
            base.OnUpdateState(actor, delta);
        }

        public override void OnLeaveState(Actor actor)
        {
            if (_buffReady)
            {
                var character = actor as Character;
                if (character != null)
                {
                    // Reverses the entry deltas from the recorded fields; the crit flat values are
                    // rescaled by 10000 the same way as on entry.
                    character.ATKEnhancedCon -= ATKConAdded;
                    character.ATKEnhancedPer -= ATKPerAdded;
                    character.DEFEnhancedCon -= DEFConAdded;
                    character.DEFEnhancedPer -= DEFPerAdded;
                    character.SpeedEnhanced -= SPDAdded;
                    character.CriRateEnhancedCon -= CriRateConAdded / 10000.0f;
                    character.CriRateEnhancedPer -= CriRatePerAdded;
                    character.CriDamageEnhancedCon -= CriDmgConAdded / 10000.0f;
                    character.CriDamageEnhancedPer -= CriDmgPerAdded;

                    if (_immunity > 0)
                    {
                        int immunityCount = 0;
                        if (character.ImmunityBuffs.TryGetValue(_immunity, out immunityCount))
                        {
                            // The key is dropped once its count reaches 0, so other buffs sharing
                            // it keep their immunity until the last one leaves.
                            if (--immunityCount <= 0)
                                character.ImmunityBuffs.Remove(_immunity);
                            else
                                character.ImmunityBuffs[_immunity] = immunityCount;
                        }

                    }

                    if (_isDaze)
                    {
                        // _isDaze is true here, so this passes false.
                        character.SetDaze(!_isDaze);
                    }

                    if (IsInvincible)
                    {
                        character.UnLockInvincible();
                    }
                }
            }

            base.OnLeaveState(actor);
        }

    }
}
