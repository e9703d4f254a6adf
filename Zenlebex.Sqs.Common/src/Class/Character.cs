/*
 * Models a combat character on top of Actor. Each tick it runs its behavior tree, keeps a behavior
 * tree and a cooldown state per skill ID, and turns incoming bullets into damage, knockback and
 * buffs. OnHit derives damage from the attacker's stats through TotalAtk, then passes it to Hurt,
 * which clamps HP and raises OnHurt before OnDeath may follow. Movement, rotation, action and
 * invincibility are gated by counters that state changes, daze and callers raise and lower in
 * pairs. Stats are stored as a base plus a flat and a basis-point bonus and combined on read.
 */
using System;
using Zenlebex.Framework;
using Zenlebex.Sqs.Common.AI;
using UnityEngine;
using Zenlebex.Sqs.Common.AttributeDatas;
using SkillAttributeData = Zenlebex.Sqs.Common.AttributeDatas.SkillAttributeData;
using Zenlebex.Framework.Logging;
namespace Zenlebex.Sqs.Common.Class {
	public class Character : Actor {
		public enum BehaviourTreeMsgType {
			CheckSkillDistance,
			CheckUseSkill,
		}

		public enum AttackType {
			SkillAttack0 = 0,
			SkillAttack1,
			SkillAttack2,
			SkillAttack3,
			SkillAttack4,

			SkillChangeChar = 5,
			                 
		}
		// One generator for all rolls, so rolls made in the same tick differ.
		private static System.Random _rand = new System.Random();
		public Character() : base() {
			this._id =_guids.NewGuid ();
		}

		/// <summary>
		/// The behavior tree only ticks while the character is alive, has a tree and holds no
		/// action lock; the base update always runs first.
		/// </summary>
		public override void OnUpdate(float deltaTime) {
			base.OnUpdate (deltaTime);
			if (!IsDead && this._behaviorTree != null && this.IsActionable ()) {
				this._behaviorTree.Update ();
			}
		}

		/// <summary>
		/// Moves toward the target, stopping at the sum of both actors' CollisionParam2 values;
		/// returns false with no target, otherwise whatever Move returns.
		/// </summary>
		public virtual bool TraceTarget ()  {
			if (Target != null) {
				float distance = Target.CollisionAttribute.CollisionParam2 + CollisionAttribute.CollisionParam2;
				return Move (Target.Position, distance);
			}
			return false;
		}

		public virtual bool Sprint(float distance, float duration, bool isCloseCollider)
		{
			return ActorStateManager.SetMoveState(MoveState.MoveType.Sprint, distance, duration, isCloseCollider);
		}

		public virtual bool SprintBack(float distance, float duration, bool isCloseCollider)
		{
			return ActorStateManager.SetMoveState(MoveState.MoveType.SprintBack, distance, duration, isCloseCollider);
		}


		/// <summary>
		/// Always passes true for the flag that Sprint and SprintBack expose as isCloseCollider.
		/// </summary>
		public virtual bool Knockback(float distance, float duration)
		{
			return ActorStateManager.SetMoveState (MoveState.MoveType.Knockback, distance, duration, true);
		}
		#region
		public AttackType EnabledSkill { get; set; }
		public bool EnableAutoSkill { get; set; }

		/// <summary>
		/// Builds and stores a skill's tree only if the skill table has the ID; ID 0 is skipped
		/// silently as no skill. A null tree is logged but still stored, and a second call with the
		/// same ID throws because Dictionary.Add rejects duplicate keys.
		/// </summary>
		public virtual void InitSkillBT(int skillID)
		{
			if(BaseData<int,SkillAttributeData>.Data.ContainsKey(skillID))
			{
				BehaviorTree behavior = SkillBehaviorData.CreateSkillBehavior(this, skillID);
				if (behavior == null) {
					CommonLogger.Error ("[Character::InitSkillBT] Failed to Create skill behavior. SkillID:" + skillID);
				}
				this._skillBTs.Add(skillID, behavior);
			}
			else if (skillID != 0)
			{
				CommonLogger.Error("[Character::InitSkillBT] SkillAttributeData doesn't exist. SkillID:" + skillID);
			}
		}

		public override void StopBehavior ()
		{
			// Resets the selected skill to slot 0 before the base stops behavior.
			this.EnabledSkill = AttackType.SkillAttack0;
			base.StopBehavior ();
		}
		
		/// <summary>
		/// Maps a slot to the ID held in Skill0 to Skill4; SkillChangeChar and any other value give
		/// 0, which the init methods treat as no skill.
		/// </summary>
		public virtual int GetSkillID(AttackType atkType)
		{
			int skillID = 0;
			switch(atkType)
			{
			case AttackType.SkillAttack0:
				skillID = Skill0;
				break;
			case AttackType.SkillAttack1:
				skillID = Skill1;
				break;
			case AttackType.SkillAttack2:
				skillID = Skill2;
				break;
			case AttackType.SkillAttack3:
				skillID = Skill3;
				break;
			case AttackType.SkillAttack4:
				skillID = Skill4;
				break;
			}
			return skillID;
		}

		public virtual BehaviorTree GetSkillBehavior(AttackType atkType)
		{
			return GetSkillBehavior(GetSkillID(atkType));
		}

		/// <summary>
		/// Creates a zero-duration cooldown for a known skill and replaces any existing state;
		/// unknown nonzero IDs are logged, and 0 is ignored.
		/// </summary>
		public virtual void InitSkillCDTime(int skillID)
		{
			if(BaseData<int,SkillAttributeData>.Data.ContainsKey(skillID))
			{
				_skillCDs[skillID] = new CDTimeState(skillID, 0);
			}
			else if (skillID != 0)
			{
				CommonLogger.Error("[Character::InitSkillCDTime] SkillAttributeData doesn't exist. SkillID:" + skillID);
			}
		}

		/// <summary>
		/// Returns null when no tree was stored for the ID.
		/// </summary>
		public virtual BehaviorTree GetSkillBehavior(int skillID)
		{
			BehaviorTree childBehaviour = null;
			_skillBTs.TryGetValue(skillID, out childBehaviour);
			return childBehaviour;
		}

		public virtual void ClearAllSkillCDTimes()
		{
			_skillCDs.Clear ();
		}
		
		public virtual CDTimeState GetSkillCDTime(AttackType atkType)
		{
			return GetSkillCDTime(GetSkillID(atkType));
		}
		
		/// <summary>
		/// Returns null when the skill has no cooldown state yet.
		/// </summary>
		public virtual CDTimeState GetSkillCDTime(int skillID)
		{
			CDTimeState reValue = null;
			_skillCDs.TryGetValue(skillID, out reValue);
			return reValue;
		}
		
		/// <summary>
		/// Reads the cooldown length from the skill table; the dictionary indexer throws
		/// KeyNotFoundException for an ID that is not in the table.
		/// </summary>
		public virtual bool SetSkillCDTime(int skillID)
		{
			return SetSkillCDTime(skillID, 
			               BaseData<int,SkillAttributeData>.Data[skillID].CDTime);
		}

		/// <summary>
		/// Updates an existing state's Duration in place, so code holding that CDTimeState sees the
		/// new value; otherwise creates and stores a new one. Always returns true.
		/// </summary>
		protected bool SetSkillCDTime(int skillID, float cdTime)
		{
			CDTimeState state = null;
			if(_skillCDs.TryGetValue(skillID, out state)){
				state.Duration = cdTime;
			}else{
				state = new CDTimeState(skillID, cdTime);
				_skillCDs[skillID] = state;	
			}
			return true;
		}

		#region

		/// <summary>
		/// Applies the bullet's buff whenever its BuffID is positive, with no roll, unlike OnHit,
		/// which rolls against Probability.
		/// </summary>
		public override void OnHitBuff (BulletCommon bullet)
		{
			if (IsDead)
				return;
			int buffId = bullet.BulletAttributes.BuffID;
			if (buffId > 0)
			{
				Buff(buffId, bullet);
			}
			base.OnHitBuff (bullet);
		}

		/// <summary>
		/// Finds the skill, computes raw attack from the spawner's stats and subtracts DEF. It then
		/// either applies HP loss, death, knockback and a buff roll, or, while invincible, only
		/// raises OnHurt.
		/// </summary>
		public override void OnHit(BulletCommon bullet)
		{
			if (IsDead)
				return;
			Character attacker = null;
			if (bullet.Spawner != null)
				attacker = (Character)bullet.Spawner;
			
			// With no spawner, a fresh Character is used instead; its stats are all default zero,
			// so the attack reduces to the skill's flat Damage_NType, or 0 when ReplaceDamage is
			// set.
			if (attacker == null)
				attacker = new Character ();
			
			SkillAttributeData skill = SkillAttributeData.GetSkillAttribute(bullet.SkillID);
			if (skill == null) {
				Debug.LogError("[Character::OnHit] bullet.skillid(" + bullet.SkillID + ") not found the id.");
				return;
			}
			bool critical = false;
			float attack = TotalAtk(attacker, skill, bullet, out critical);

			// Attack minus DEF, floored: attack 120.7 against DEF 100 gives 20; attack 90 against
			// DEF 100 gives -10, which the next step raises to 1.
			int damage = (int)Math.Floor(attack-DEF);
			// Normal hits deal at least 1; only a bullet with ReplaceDamage and a non-positive
			// BulletDamage may deal 0.
			if (!bullet.BulletAttributes.ReplaceDamage || bullet.BulletAttributes.BulletDamage > 0)
				damage = damage < 1 ? 1 : damage;
			else {
				if (damage < 1)
					damage = 0;
			}
			// Stored negated because Hurt adds it to HP.
			bullet.RealEffectValue = -damage;

			if (!IsInvincible()) {
				// causeDeath is false because death is raised just below, after the HP check.
				this.Hurt (bullet.RealEffectValue, bullet, false, critical);
				if (HP <= 0) {
					this.OnDeath(this, bullet);
				} else {
					// Knockback applies only to a survivor and not while ImmunityBuffs holds key
					// 99; a zero KnockBack_D skips it.
					if(!ImmunityBuffs.ContainsKey(99)) {
						if(bullet.BulletAttributes.KnockBack_D != 0) {
							this.ActorStateManager.SetMoveState(MoveState.MoveType.Knockback, bullet.BulletAttributes.KnockBack_D, bullet.BulletAttributes.KnockBack_T, true);
						}
					}
					
					// The roll is 0 to 99 and the buff lands when roll <= Probability. So
					// Probability 30 passes 31 of 100 rolls, 0 still passes 1 in 100, 99 or more
					// always passes, and a negative value never does.
					int probability = (int)(100 * (float)_rand.NextDouble());
					if(probability <= bullet.BulletAttributes.Probability) {
						int buffId = bullet.BulletAttributes.BuffID;
						if (buffId > 0)
						{
							Buff(buffId, bullet);
						}
					}
				}
			} else {
				// HP is untouched while invincible, but listeners still get OnHurt with the
				// computed value.
				if(bullet != null ) {
					this.OnHurt(bullet.RealEffectValue, bullet.BulletAttributes.HitEffect, critical);
				} else{
					this.OnHurt(bullet.RealEffectValue, null, critical);
				}
			}
			base.OnHit (bullet);
		}
		/// <summary>
		/// Adds HPAdded (negative for damage) to HP, clamped to 0..MaxHP, only while HP is above 0,
		/// so a character at 0 HP is not healed here. OnHurt fires either way; OnDeath fires only
		/// with causeDeath and HP at 0 or below. E.g. HP 50, MaxHP 100: HPAdded -70 gives 0, and
		/// +80 gives 100.
		/// </summary>
		public virtual void Hurt(int HPAdded, BulletCommon bullet, bool causeDeath, bool critical = false){
			int hp = HP;
			if(hp > 0) {
				hp += HPAdded;
				if (hp < 0) {
					hp = 0;
				} else if (hp > MaxHP) {
					hp = MaxHP;
				}
				HP = hp;
			}
			if(bullet != null ) {
				this.OnHurt(HPAdded, bullet.BulletAttributes.HitEffect, critical);
			} else {
				this.OnHurt(HPAdded, null, critical);
			}
			if (HP <= 0) {
				if(causeDeath)
					OnDeath(this, bullet);
			}
		}

		public delegate void HurtHandlerFun(int hpAdded, string hitEffect, bool critical);
		public HurtHandlerFun OnHurtHandler;
		public virtual void OnHurt(int hpAdded, string hitEffect, bool critical) {
			if (OnHurtHandler != null) {
				OnHurtHandler(hpAdded, hitEffect, critical);
			}
		}

		/// <summary>
		/// Raw attack is ATK × crit factor × Damage_PType + Damage_NType; with ReplaceDamage,
		/// BulletDamage replaces the multiplier and the flat part is 0. E.g. ATK 200, Damage_PType
		/// 1.5, Damage_NType 10 and a crit with CriDamage 0.5: 200 × 1.5 × 1.5 + 10 = 460.
		/// </summary>
		float TotalAtk(Character attacker, SkillAttributeData skill, BulletCommon bullet, out bool critical)
		{
			if (attacker == null)
				CommonLogger.Error("[Character::TotalAtk] attacer (" + this.ToString() + ") is null");

			if (skill == null)
				CommonLogger.Error("[Character::TotalAtk] SkillAttributeData is null");

			float damage_PType = skill.Damage_PType;
			int damage_NType = skill.Damage_NType;
			if (bullet.BulletAttributes.ReplaceDamage)
			{
				damage_PType = bullet.BulletAttributes.BulletDamage;
				damage_NType = 0;
			}

			float factor = 1.0f;

			float crirate = attacker.CriRate;
			if (crirate > 0)
			{
				// NextDouble is in [0, 1), so a rate of 1 or more always crits.
				// critical hit
				critical = crirate > (float)_rand.NextDouble();
				if (critical)
					factor = 1.0f + attacker.CriDamage;
			}
			else
			{
				// A zero or negative rate never crits and draws no random number.
				critical = false;
			}

			return attacker.ATK * factor * damage_PType + damage_NType;
		}

		#endregion
		#endregion

		#region
		public delegate void ReviveDelegate ();
		public ReviveDelegate ReviveHandler;
		/// <summary>
		/// Only a character at 0 HP or below is revived, to full MaxHP, and ReviveHandler fires
		/// only then.
		/// </summary>
		public virtual void OnRevive() {
			if (HP <= 0) {
				HP = MaxHP;
				IsDead = false;
				if (ReviveHandler != null) {
					ReviveHandler ();
				}
			}
		}	
		#endregion
		#region
		public delegate bool MoveDelegate (Vector3 dest, float stopDistanc);
		public MoveDelegate MoveHandler;
		/// <summary>
		/// Fails while any move lock is held. With a handler, a playing motion is cleared before
		/// the handler decides the result; with none, the move is reported as succeeded.
		/// </summary>
		public virtual bool Move (Vector3 dest, float stopDistance)
		{
            if (IsMoveLock)
                return false;

            if (MoveHandler != null)
            {
				if (this.IsMotionPlaying == true) {
					this.ActorStateManager.ClearMotionState ();
				}
				return MoveHandler (dest, stopDistance);
			}
				
			return true;
		}

		public delegate void StopMoveDelegate (bool stopMov, bool stopRot);
		public StopMoveDelegate StopMoveHandler;
		public  virtual void StopMove (bool stopMov, bool stopRot) {	
			if (StopMoveHandler != null)
				StopMoveHandler (stopMov, stopRot);
		}
		
		public delegate bool FacingTargetDelegate (Vector3 dest, float blendTime);
		public FacingTargetDelegate FacingTargetHandler;
		/// <summary>
		/// With no handler, facing is reported as succeeded.
		/// </summary>
		public virtual bool FacingTarget (Vector3 target, float blendTime)
		{
			if (FacingTargetHandler != null) {
				return FacingTargetHandler (target, blendTime);
			}
			return true;
		}
		
		/// <summary>
		/// Each Lock call raises this counter and each UnLock lowers it by one, so nested holders
		/// stack. The lock lasts until every holder has released, and calls must pair. The rotation
		/// and action counters below work the same way.
		/// </summary>
		int _moveLock = 0;
		public bool IsMoveLock {
			get {
				return _moveLock > 0;
			}
		}
		
		/// <summary>
		/// Also stops movement but not rotation, so a move in progress ends at once.
		/// </summary>
		public bool LockMove ()
		{
			_moveLock++;
			StopMove (true, false);
			return true;
		}
		public bool UnLockMove ()
		{
			_moveLock--;
			return true;
		}
		
		int _rotLock = 0;
		public bool IsRotLock {
			get {
				return _rotLock > 0;
			}
		}
		
		public bool LockRotation ()
		{
			_rotLock++;
			return true;
		}
		public bool UnLockRotation ()
		{
			_rotLock--;
			return true;
		}
		
		protected int _actionLock = 0;
		public bool LockAction ()
		{
			_actionLock++;
			return true;
		}
		public bool UnLockAction ()
		{
			_actionLock--;
			return true;
		}
		/// <summary>
		/// Actionable at 0 or below; OnUpdate checks this before ticking the behavior tree.
		/// </summary>
		public virtual bool IsActionable ()
		{
			return _actionLock <= 0;
		}

		/// 無敵鎖定倒數。
		/// 無敵狀態下，任何傷害無效。
		public int InvincibleLock { get; set; }
		
		/// <summary>
		/// InvincibleLock is a counter like the locks above; OnHit skips HP loss while it is above
		/// 0.
		/// </summary>
		public virtual bool IsInvincible(){
			return InvincibleLock > 0;
		}

		public bool LockInvincible()
		{
			InvincibleLock+=1;
			return true;
		}
		
		public bool UnLockInvincible()
		{
			InvincibleLock-=1;
			return true;
		}

		private int _dazeCount=0;
		public bool IsDaze
		{
			get { return _dazeCount>0; }
		}
		/// <summary>
		/// Only the first daze stops behavior and takes one move, action and rotation lock; further
		/// dazes just count. Only the matching last undaze releases those locks, so dazes from
		/// several sources overlap without releasing early.
		/// </summary>
		public void SetDaze(bool daze)
		{
			if (daze)
			{
				if (_dazeCount == 0)
				{
					StopBehavior();
					LockMove();
					LockAction();
					LockRotation();
				}
				_dazeCount++;
			}
			else
			{
				_dazeCount--;
				if (_dazeCount == 0)
				{
					UnLockMove();
					UnLockRotation();
					UnLockAction();
				}
			}

		}
		#endregion
		#region Event Funcs
		/// <summary>
		/// Zeroes every lock and daze counter and clears immunities, so a reset character starts
		/// unlocked and alive whatever it held before.
		/// </summary>
		protected override void Reset ()
		{
			base.Reset ();
			this._actionLock = 0;
			this._moveLock = 0;
			this._rotLock = 0;
			this.InvincibleLock = 0;
			this._dazeCount = 0;
			this.ImmunityBuffs.Clear ();
			IsDead = false;
		}
		#region
		/// <summary>
		/// A WaitingState takes move or rotation locks per its flags, and a MoveState takes an
		/// action lock, pausing the behavior tree while moving. LeaveState undoes exactly the same
		/// locks so the counters stay balanced.
		/// </summary>
		public override void EnterState(BaseState state)
		{
			if (state is WaitingState)
			{
				WaitingState ws = (WaitingState)state;
				if (ws.LockMove)
				{
					this.LockMove();
				}
				if (ws.LockRot)
				{
					this.LockRotation();
				}
			}
			else if (state is MoveState)
			{
				this.LockAction();
			}
			base.EnterState(state);
		}

		public override void LeaveState(BaseState state)
		{
			if (state is WaitingState)
			{
				WaitingState ws = (WaitingState)state;
				if (ws.LockMove)
				{
					this.UnLockMove();
				}
				if (ws.LockRot)
				{
					this.UnLockRotation();
				}
			}
			else if (state is MoveState)
			{
				this.UnLockAction();
			}
			base.LeaveState(state);
		}
		#endregion

		public override bool Buff(int buffID)
		{
			if(CheckBuffImmunity(buffID))
			{
				return false;
			}
			return base.Buff(buffID);
		}

		public override bool Buff(int buffID, BulletCommon bullet)
		{
			if(CheckBuffImmunity(buffID))
			{
				return false;
			}
			return base.Buff(buffID, bullet);
		}

		/// <summary>
		/// Immunity is keyed by the buff's Type from the buff table, not by buff ID, so one entry
		/// blocks every buff of that type; both Buff overloads then return false. The indexer
		/// throws for an unknown buff ID.
		/// </summary>
		private bool CheckBuffImmunity(int buffID)
		{
			return ImmunityBuffs.ContainsKey(BaseData<int, BuffsAttributeData>.Data[buffID].Type);
		}
		#endregion

		#region
        private uint _id;
		public uint ID {
            get
            {
                return _id;
            }
        }
        public string Name {
            get;
            set;
        }

        /// <summary>
        /// 攻擊速度 也是動作速度
        /// </summary>
        /// <value>The atkspeed.</value>
        public float ATKSpeed {
			get;
			set;
		}
		
		/// <summary>
		/// level
		/// </summary>
		public int LV{
			get;
			set;
		}

		/// <summary>
		/// current HP
		/// </summary>
		/// <returns>The hp.</returns>
		public virtual int HP{
			get;
			set;	
		}

		/// <summary>
		/// max HP.
		/// </summary>
		/// 
		public int BaseMaxHP{
			get;
			set;
		}
		
		/// <summary>
		/// per enhanced hp.
		/// </summary>
		public int HPEnhancedPer{
			get;
			set;
		}
		
		/// <summary>
		/// constant enhanced hp
		/// </summary>
		public int HPEnhancedCon{
			get;
			set;
		}
		
		/// <summary>
		/// Gets the max hp.
		/// </summary>
		/// <returns>The max hp.</returns>
		public int MaxHP{
			// The flat Con bonus is added to the base, then Per is applied in basis points
			// (1/10000) and truncated to int. E.g. BaseMaxHP 1000, HPEnhancedCon 200,
			// HPEnhancedPer 2500: 1200 × 1.25 = 1500. ATK, DEF, CriRate and CriDamage follow the
			// same rule, the last two without truncation.
			get {
				return (int)((BaseMaxHP + HPEnhancedCon) * (1 + HPEnhancedPer / 10000.0f));
			}
		}
		
		/// <summary>
		/// atk
		/// </summary>
		/// <returns>The a.</returns>
		public int BaseATK{
			get;
			set;
		}
		
		/// <summary>
		/// per enhanced atk
		/// </summary>
		/// <returns>The enhanced per.</returns>
		public int ATKEnhancedPer{
			get;
			set;
		}
		
		/// <summary>
		/// constant enhanced atk
		/// </summary>
		/// <returns>The enhanced con.</returns>
		public int ATKEnhancedCon{
			get;
			set;
		}
		
		/// <summary>
		/// Gets the AT.
		/// </summary>
		/// <returns>The AT.</returns>
		public int ATK{
			get{
				return (int)((BaseATK + ATKEnhancedCon) * (1 + ATKEnhancedPer / 10000.0f));
			}
		}
		
		/// <summary>
		/// def
		/// </summary>
		/// <returns>The d.</returns>
		public int BaseDEF{
			get;
			set;
		}
		
		/// <summary>
		/// per enhanced
		/// </summary>
		/// <returns>The enhanced per.</returns>
		public int DEFEnhancedPer{
			get;
			set;
		}
		
		/// <summary>
		/// constant enhanced
		/// </summary>
		/// <returns>The enhanced con.</returns>
		public int DEFEnhancedCon{
			get;
			set;
		}
		
		/// <summary>
		/// Gets the DE F_ after enhanced.
		/// </summary>
		/// <returns>The DE f_ after enhanced.</returns>
		public int DEF{
			get{
				return (int)((BaseDEF + DEFEnhancedCon) * (1 + DEFEnhancedPer / 10000.0f));
			}
		}
		
		/// <summary>
		/// base crit
		/// </summary>
		/// <returns>The crit.</returns>
		public float BaseCriRate{
			get;
			set;
		}
		
		/// <summary>
		/// Enhanced crit per.
		/// </summary>
		/// <returns>The cri rate enhanced per.</returns>
		public int CriRateEnhancedPer{
			get;
			set;
		}
		
		/// <summary>
		/// Enhanced crit.
		/// </summary>
		/// <returns>The cri rate enhanced con.</returns>
		public float CriRateEnhancedCon{
			get;
			set;
		}
		
		/// <summary>
		/// Gets the cri.
		/// </summary>
		/// <returns>The cri.</returns>
		public float CriRate{
			get{
				return (BaseCriRate + CriRateEnhancedCon) * (1 + CriRateEnhancedPer / 10000.0f);
			}
		}
		
		/// <summary>
		/// Crits the damage.
		/// </summary>
		/// <returns>The damage.</returns>
		public float BaseCriDamage{
			get;
			set;
		}
		
		/// <summary>
		/// per enhanced critdamage
		/// </summary>
		/// <returns>The cri damge enhanced per.</returns>
		public int CriDamageEnhancedPer{
			get;
			set;
		}
		
		/// <summary>
		/// const enhanced critdamage
		/// </summary>
		/// <returns>The cri damge enhanced con.</returns>
		public float CriDamageEnhancedCon{
			get;
			set;
		}
		
		/// <summary>
		/// Gets the cri damage.
		/// </summary>
		/// <returns>The cri damage.</returns>
		public float CriDamage{
			get{
				return (BaseCriDamage + CriDamageEnhancedCon) * (1 + CriDamageEnhancedPer / 10000.0f);
			}
		}
		
		/// <summary>
		///目測距離
		/// </summary>
		/// <value>The vision distance.</value>
		public float VisualRange{
			get;
			set;
		}
		
		public CharacterState CharState{
			set;
			get;
		}		
		/// <summary>
		/// 基礎移動速度
		/// </summary>
		/// <value>The speed.</value>
		public float BaseSpeed { get; protected set; }
		/// <summary>移動速度增益</summary>
		/// <value>Speed Boost.</value>
		public float SpeedEnhanced { get; set; }
		/// <summary>移動速度</summary>
		/// <value>The speed.</value>
		public float Speed 
		{
			// SpeedEnhanced is a plain fraction, not basis points: 0.2 gives 1.2 × BaseSpeed. With
			// a positive BaseSpeed, any value below -1 would give a negative speed, which is
			// clamped to 0.
			get
			{ 
				float temp = BaseSpeed * (1 + SpeedEnhanced);
				return temp < 0 ? 0 : temp;
			}
		}

		public string HitEffect{
			get;
			set;
		}
		
		public string DeathEffect{
			get;
			set;
		}

		public int Skill0{
			get;
			set;
		}

		public int Skill1{
			get;
			set;
		}

		public int Skill2{
			get;
			set;
		}

		public int Skill3{
			get;
			set;
		}

		public int Skill4{
			get;
			set;
		}

		public float IconHeight{
			get;
			set;
		}

		/// <summary>
		/// Keys are buff types checked by CheckBuffImmunity; OnHit also checks key 99 before
		/// knockback. The values are not read here.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, int> ImmunityBuffs = new System.Collections.Generic.Dictionary<int, int>();
		#endregion

		#region
		/// <summary>
		/// Skill behavior trees and cooldown states, both keyed by skill ID.
		/// </summary>
		protected System.Collections.Generic.Dictionary<int, BehaviorTree> _skillBTs = new System.Collections.Generic.Dictionary<int, BehaviorTree>();
		protected System.Collections.Generic.Dictionary<int, CDTimeState> _skillCDs = new System.Collections.Generic.Dictionary<int, CDTimeState>();
		#endregion

		#region

		public delegate BehaviorResult BehaviourTreeMessageDelegate(BehaviourTreeMsgType type, BehaviorTreeStatus behaviorStatus, Zenlebex.Sqs.Common.AI.Action action);
		public BehaviourTreeMessageDelegate OnBehaviourTreeMessage;
		/// <summary>
		/// Main tree ticked by OnUpdate; while it is null nothing ticks.
		/// </summary>
		protected BehaviorTree _behaviorTree;
		#endregion
	}
}
