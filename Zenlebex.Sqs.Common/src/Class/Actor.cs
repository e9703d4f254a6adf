/*
 * Models a game actor whose placement (position, rotation, scale), side (camp, group, target) and
 * collision settings are plain fields. Gameplay events such as motions, bullet spawn and despawn,
 * hits, targeting, state entry and exit, death and destruction are passed on to public delegate
 * fields that outside code attaches. Each wrapper method checks its delegate for null, so an actor
 * with no handlers still runs without error. Buff and state bookkeeping is handed to a
 * StateManager built in the constructor, which OnUpdate ticks and StopBehavior interrupts.
 */
using System;
using Zenlebex.Framework.Logging;
using Zenlebex.Sqs.Common.AttributeDatas;
using UnityEngine;
using System.Linq;

namespace Zenlebex.Sqs.Common.Class
{
    public class Actor : IBehavioral
    {
        /// <summary>
        /// Delegate types for the hook fields below; the wrapper methods in this class invoke a
        /// hook only after checking that it is attached.
        /// </summary>
        public delegate void CharacterStateDelegate(BaseState state);
        public delegate bool DeSpawnBulletDelgate(Actor actor);
        public delegate void DeathDelegate(Actor source, Actor target);
        public delegate void EventDelegate();
        public delegate void OnHitBuffDelegate(BulletCommon bullet);
        public delegate void OnHitDelgate(BulletCommon bullet);
        public delegate void PlayMotionDelegate(MotionIDType motionID);
        /// <summary>
        /// The Actor returned by this hook is what SpawnBullet hands back to its caller, unchanged.
        /// </summary>
        public delegate Actor SpawnBulletDelgate(BulletCommon.SpawnParams spawnParams);

        public delegate void TargetedHandle(Actor source);

        /// <summary>
        /// Static, so a single generator is shared by every Actor and every subclass instance.
        /// </summary>
        protected static GUidGenerator _guids = new GUidGenerator();

        public EventDelegate OnDestroy;

        public EventDelegate OnDeSpawnHandler;

        public PlayMotionDelegate PlayMotionHandle;

        public EventDelegate StopMotionHandle;

        public CharacterStateDelegate EnterStateHandle;

        public CharacterStateDelegate LeaveStateHandle;

        public SpawnBulletDelgate SpawnBulletHandler;

        public DeSpawnBulletDelgate DeSpawnBulletHandler;

        public OnHitDelgate OnHitHandler;

        public OnHitBuffDelegate OnHitBuffHandler;

        public DeathDelegate DeathHandler;

        public TargetedHandle OnTargetedHandler;

        public TargetedHandle OnDisTargetedHandler;

        /// <summary>
        /// Starts at 0 with a null _collisionAttribute, so assigning 0 to a fresh actor returns
        /// early and CollisionAttribute stays null until some other value is looked up.
        /// </summary>
        private byte _collisionType;

        private CollisionAttributeData _collisionAttribute;


        private uint _attributeID;
        /// <summary>
        /// Subclasses alone can set this; the base SetAttribute leaves it untouched.
        /// </summary>
        public uint AttributeID
        {
            get { return _attributeID; }
            protected set { _attributeID = value; }
        }

        public byte CollisionType
        {
            get
            {
                return _collisionType;
            }
            set
            {
                // Reassigning the current value skips the table lookup, so no error is logged and
                // the cached attribute is kept.
                if (_collisionType == value)
                    return;
                // On a miss both the type and the cached attribute keep their old values.
                CollisionAttributeData collisionAttribute;
                if (!CollisionAttributeData.Data.TryGetValue(value, out collisionAttribute))
                {
                    CommonLogger.Error("CollisionAttributeData have no key. ID: " + value);
                    return;
                }

                // Only reached after a successful lookup, so type and attribute always change
                // together.
                _collisionAttribute = collisionAttribute;
                _collisionType = value;
            }
        }

        /// <summary>
        ///     碰撞属性，与CollisionType相互辅助
        /// </summary>
        public CollisionAttributeData CollisionAttribute
        {
            get { return _collisionAttribute; }
        }

        private Vector3 m_position;
        /// <summary>
        /// 角色的位置信息
        /// </summary>
        public Vector3 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        private Quaternion m_rotation;
        /// <summary>
        ///  角色的朝向
        /// </summary>
        public Quaternion Rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }
        /// <summary>
        /// 角色的缩放比例
        /// </summary>
        private float m_scale;
        /// <summary>
        /// 角色的缩放比例
        /// </summary>
        public float Scale
        {
            get { return m_scale; }
            set { m_scale = value; }
        }


        #region State
        /// <summary>
        /// Changed by OnDeath here; subclasses may override the property.
        /// </summary>
        private bool _isDead;
        /// <summary>
        ///     角色是否处于死亡状态
        /// </summary>
        public virtual bool IsDead
        {
            get { return _isDead; }
            protected set { _isDead = value; }
        }
        #endregion


        #region Target

        private Actor _target;

        /// <summary>
        ///     战斗对象
        /// </summary>
        public virtual Actor Target
        {
            get { return _target; }
            set { _target = value; }
        }

        private int _camp;
        /// <summary>
        ///     角色阵营(VS)
        /// </summary>
        public int Camp
        {
            get { return _camp; }
            set { _camp = value; }
        }

        private int _groupID;

        /// <summary>
        ///     角色组(MOBA)
        /// </summary>
        public int GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }
        #endregion



        /// <summary>
        /// Created once in the constructor and never replaced, since the setter is private.
        /// </summary>
        private StateManager _actorStateManager;

        public StateManager ActorStateManager
        {
            get { return _actorStateManager; }
            private set { _actorStateManager = value; }
        }


        public Actor()
        {
            // The manager receives this actor, so buff and state calls below act on it.
            ActorStateManager = new StateManager(this);
        }

        /// <summary>
        /// Empty in the base class; subclasses override it to load attribute data.
        /// </summary>
        public virtual void SetAttribute(uint attrID)
        {

        }


        // ---------------  Motion -------------------
        private bool _isMotionPlaying;

        public bool IsMotionPlaying
        {
            get { return _isMotionPlaying; }
            set { _isMotionPlaying = value; }
        }

        /// <summary>
        /// The flag is set before the hook runs, so a handler reading IsMotionPlaying sees true; it
        /// is set even when no handler is attached.
        /// </summary>
        public void PlayMotion(MotionIDType motionID)
        {
            IsMotionPlaying = true;
            if (PlayMotionHandle != null)
            {
                PlayMotionHandle(motionID);
            }
        }

        public void StopMotion()
        {
            IsMotionPlaying = false;
            if (StopMotionHandle != null)
            {
                StopMotionHandle();
            }
        }

        /// <summary>
        /// Returns null when no spawn handler is attached.
        /// </summary>
        public virtual Actor SpawnBullet(BulletCommon.SpawnParams spawnParams)
        {
            if (SpawnBulletHandler != null)
            {
                return SpawnBulletHandler(spawnParams);
            }
            return null;
        }

        /// <summary>
        /// With no handler this reports true, as if the despawn succeeded.
        /// </summary>
        public virtual bool DeSpawnBullet(Actor actor)
        {
            if (DeSpawnBulletHandler != null)
            {
                return DeSpawnBulletHandler(actor);
            }
            return true;
        }

        /// <summary>
        /// Direct hit; OnHitBuff below goes to a separate hook so the two kinds of hit can be
        /// handled apart.
        /// </summary>
        public virtual void OnHit(BulletCommon bullet)
        {
            if (OnHitHandler != null)
            {
                OnHitHandler(bullet);
            }
        }

        public virtual void OnHitBuff(BulletCommon bullet)
        {
            if (OnHitBuffHandler != null)
            {
                OnHitBuffHandler(bullet);
            }
        }

        /// <summary>
        /// Only raises the hook; no fields of the actor are changed here.
        /// </summary>
        public virtual void DeSpawn()
        {
            if (OnDeSpawnHandler != null)
            {
                OnDeSpawnHandler();
            }
        }

        /// <summary>
        /// 被标记为目标
        /// </summary>
        /// <param name="source"></param>
        public virtual void OnTargeted(Actor source)
        {
            if (OnTargetedHandler != null)
            {
                OnTargetedHandler(source);
            }
        }

        /// <summary>
        /// Counterpart of OnTargeted, raised through its own hook when the source drops this actor.
        /// </summary>
        public virtual void OnDisTargeted(Actor source)
        {
            if (OnDisTargetedHandler != null)
            {
                OnDisTargetedHandler(source);
            }
        }

        /// <summary>
        /// Returns the state manager's result for adding the buff; the overload below also passes
        /// the bullet that caused it.
        /// </summary>
        public virtual bool Buff(int buffID)
        {
            return ActorStateManager.AddBuffState(buffID);
        }

        public virtual bool Buff(int buffID, BulletCommon bullet)
        {
            return ActorStateManager.AddBuffState(buffID, bullet);
        }

        public virtual void ClearAllBuff()
        {
            ActorStateManager.ClearAllBuffState();
        }

        public virtual void RemoveBuffID(int buffID)
        {
            ActorStateManager.ClearBuffState(buffID);
        }

        /// <summary>
        /// Removal by purify value is decided entirely by the state manager.
        /// </summary>
        public virtual void RemoveBuffByPurify(int purify)
        {
            ActorStateManager.ClearBuffStateByPurify(purify);
        }

        public virtual void EnterState(BaseState state)
        {
            if (EnterStateHandle != null)
                EnterStateHandle(state);
        }

        public virtual void LeaveState(BaseState state)
        {
            if (LeaveStateHandle != null)
                LeaveStateHandle(state);
        }

        /// <summary>
        /// True when buffID is among the keys of the state manager's BuffStatesIter; the Linq
        /// Contains walks that key collection.
        /// </summary>
        public bool HasBuffState(int buffID)
        {
            if (ActorStateManager.BuffStatesIter.Keys.Contains(buffID))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Interrupts the states held by the manager without clearing buffs through ClearAllBuff.
        /// </summary>
        public virtual void StopBehavior()
        {
            ActorStateManager.InterruptStates();
        }

        public virtual void Destroy()
        {
            if (OnDestroy != null)
            {
                OnDestroy();
            }
        }

        /// <summary>
        /// Each tick drives the state manager through its parameterless Update.
        /// </summary>
        public virtual void OnUpdate(float deltaTime)
        {
            ActorStateManager.Update();
        }


        /// <summary>
        /// States are interrupted on every call, but IsDead is set and DeathHandler fired only when
        /// a handler is attached and the actor is not yet dead. A second call therefore only
        /// interrupts states, and with no handler IsDead stays false.
        /// </summary>
        public virtual void OnDeath(Actor source, Actor target)
        {
            StopBehavior();
            if (DeathHandler != null && !IsDead)
            {

                IsDead = true;
                DeathHandler(source, target);

            }

        }

        /// <summary>
        /// Clears all states and the camp and target; position, rotation, scale, collision and
        /// IsDead keep their values.
        /// </summary>
        protected virtual void Reset()
        {
            this.ActorStateManager.ClearAllStates();

            Camp = 0;
            Target = null;
        }


    }

}
