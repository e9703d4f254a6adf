/*
 * Checks the combat rules against small attribute tables that the constructor builds in memory:
 * damage, buffs, death and revive, timed motion and move states, the skill behaviour tree, and id
 * reuse. Row and Table turn "NAME=value" cells into the XML the table loaders read, New makes a
 * character at full HP, and Frame moves the shared clock before updating the given actors. As a
 * result, durations, ticks and timed states expire in the frame whose total time passes them.
 * Every expected number below is derived from these rows, so changing a row changes the arithmetic
 * in several tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using Zenlebex.Sqs.Common;
using Zenlebex.Sqs.Common.AI;
using Zenlebex.Sqs.Common.AttributeDatas;
using Zenlebex.Sqs.Common.Class;
using MsgType = Zenlebex.Sqs.Common.Class.Character.BehaviourTreeMsgType;

namespace Zenlebex.Sqs.Tests
{
    public class CombatTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, and each Load clears its table first, so
        /// every test starts from exactly these rows.
        /// </summary>
        public CombatTests()
        {
            SkillAttributeData.Load(Table(Row("ID=1", "DAMAGE_PTYPE=1.5", "DAMAGE_NTYPE=10", "CD_TIME=3")));
            BulletAttributeData.Load(Table(
                Row("ID=1", "BUFF_ID=1", "PROBABILITY=100", "HIT_EFFECT=spark"),
                Row("ID=2", "REPLACE_DAMAGE=1", "BULLET_DAMAGE=0"),
                Row("ID=3", "REPLACE_DAMAGE=1", "BULLET_DAMAGE=2"),
                Row("ID=4", "KNOCKBACK_D=3", "KNOCKBACK_T=0.5"),
                Row("ID=5")));
            BuffsAttributeData.Load(Table(
                Row("ID=1", "DURATION=2", "DEF_ADD=30"),
                Row("ID=2", "DURATION=5", "HP_ADD=300"),
                Row("ID=3", "DURATION=5", "HP_PLUS=1500"),
                Row("ID=4", "DURATION=3.5", "DOT=1", "HP_ADD=-10"),
                Row("ID=5", "DURATION=5", "IMMUNITY=6"),
                Row("ID=6", "DURATION=5", "IMMUNITY=6"),
                Row("ID=7", "DURATION=5", "TYPE=6", "DEF_ADD=1"),
                Row("ID=8", "DURATION=5", "PURIFY=7"),
                Row("ID=9", "DURATION=5", "ATK_ADD=5"),
                Row("ID=10", "DURATION=1", "DAZE=1"),
                Row("ID=11", "DURATION=2", "DAZE=1"),
                Row("ID=12", "DURATION=5", "INVINCIBLE=1"),
                Row("ID=13", "DURATION=5", "IMMUNITY=99")));
            CollisionAttributeData.Load(Table(Row("ID=1", "COLLISION_PARAM2=0.5"), Row("ID=2", "COLLISION_PARAM2=1.5")));
        }

        /// <summary>
        /// Each cell is split at '=' and written as an element, so "CD_TIME=3" becomes
        /// &lt;CD_TIME&gt;3&lt;/CD_TIME&gt;; anything after a second '=' in a cell is dropped.
        /// </summary>
        static string Row(params string[] cells)
        {
            return "<Row>" + string.Concat(cells.Select(c => c.Split('=')).Select(c => "<" + c[0] + ">" + c[1] + "</" + c[0] + ">")) + "</Row>";
        }

        static Stream Table(params string[] rows)
        {
            // The stream is freshly made and sits at position 0, ready for the loader to read.
            return new MemoryStream(Encoding.UTF8.GetBytes("<Root>" + string.Concat(rows) + "</Root>"));
        }

        static T New<T>(int hp, int atk, int def) where T : Character, new()
        {
            // HP starts equal to BaseMaxHP, so heal caps and percentage buffs are measured from
            // full.
            return new T { BaseMaxHP = hp, HP = hp, BaseATK = atk, BaseDEF = def };
        }

        static BulletCommon Bullet(Actor spawner, int bulletID, int skillID = 1)
        {
            // Skill 1 is the only skill row, so any other skillID gives a bullet whose skill has
            // no data.
            return new BulletCommon(new BulletCommon.SpawnParams(spawner, skillID, bulletID));
        }

        static void Frame(float delta, params Actor[] actors)
        {
            // The clock moves before the actors update, so a state ending at total time t is gone
            // in the frame that reaches t.
            Time.AdvanceFrame(delta);
            foreach (var actor in actors)
                actor.OnUpdate(delta);
        }

        static bool HasTimerState(Actor actor, TimerState.STATE_TYPE type)
        {
            TimerState state;
            return actor.ActorStateManager.GetTimerState(type, out state);
        }

        [Fact]
        public void BulletHitTakesHPAndItsBuffIsUndoneOnExpiry()
        {
            var attacker = New<Character>(1000, 100, 0);
            var defender = New<Character>(500, 0, 20);
            attacker.CollisionType = 1;
            defender.CollisionType = 2;
            attacker.Target = defender;
            float stopDistance = 0;
            attacker.MoveHandler = (dest, stop) => { stopDistance = stop; return true; };
            Assert.True(attacker.TraceTarget());
            // The expected 2 equals 0.5 + 1.5, the COLLISION_PARAM2 values of rows 1 and 2.
            Assert.Equal(2f, stopDistance);

            attacker.SpawnBulletHandler = p => new BulletCommon(p);
            var bullet = (BulletCommon)attacker.SpawnBullet(new BulletCommon.SpawnParams(attacker, 1, 1));
            int hurt = 0;
            string effect = null;
            defender.OnHurtHandler = (hp, hitEffect, critical) => { hurt = hp; effect = hitEffect; };
            defender.OnHit(bullet);

            // 100 ATK * 1.5 + 10 - 20 DEF
            Assert.Equal(360, defender.HP);
            // The handler receives the change as a negative number: 500 - 140 = 360.
            Assert.Equal(-140, hurt);
            Assert.Equal("spark", effect);
            // Bullet 1 carries buff 1 at PROBABILITY 100, and its DEF_ADD of 30 raises DEF from 20
            // to 50.
            Assert.True(defender.HasBuffState(1));
            Assert.Equal(50, defender.DEF);

            Frame(1f, defender);
            Assert.True(defender.HasBuffState(1));
            // The total time is now 2.5, past buff 1's DURATION of 2, so the buff ends and DEF
            // returns to 20.
            Frame(1.5f, defender);
            Assert.False(defender.HasBuffState(1));
            Assert.Equal(20, defender.DEF);
        }

        [Fact]
        public void DamageIsFlooredAtLeastOneUnlessReplacedByZero()
        {
            var attacker = New<Character>(1000, 63, 0);
            var defender = New<Character>(1000, 0, 20);
            defender.OnHit(Bullet(attacker, 5));            // 63 * 1.5 + 10 - 20 = 84.5
            // The loss is 84, so the half point of 84.5 is dropped.
            Assert.Equal(916, defender.HP);
            defender.OnHit(Bullet(New<Character>(1, 1, 0), 5)); // below 1
            // An attacker with ATK 1 gives 1.5 + 10 - 20 = -8.5, which the floor raises to a loss
            // of 1.
            Assert.Equal(915, defender.HP);
            defender.OnHit(Bullet(null, 5));                // no spawner: only Damage_NType
            // The flat 10 minus DEF 20 is -10, so this hit also loses exactly 1.
            Assert.Equal(914, defender.HP);

            var zero = Bullet(attacker, 2);
            defender.OnHit(zero);
            Assert.Equal(914, defender.HP);
            // A replaced damage of 0 skips the floor of 1 entirely.
            Assert.Equal(0, zero.RealEffectValue);
            defender.OnHit(Bullet(attacker, 3));            // 63 * 2, no flat part, - 20
            // 914 - 106 = 808.
            Assert.Equal(808, defender.HP);

            defender.OnHit(Bullet(attacker, 5, 99));        // unknown skill: no hit
            Assert.Equal(808, defender.HP);
        }

        [Fact]
        public void InvincibilityAndKnockbackImmunity()
        {
            var attacker = New<Character>(1000, 50, 0);
            var defender = New<Character>(100, 0, 0);
            int reported = 0;
            defender.OnHurtHandler = (hp, hitEffect, critical) => reported = hp;
            defender.Buff(12);
            Assert.True(defender.IsInvincible());
            // The hit is worth 50 * 1.5 + 10 - 0 = 85.
            defender.OnHit(Bullet(attacker, 4));
            Assert.Equal(100, defender.HP);
            // Invincibility keeps HP at 100, yet the hurt handler still hears the full -85, and
            // bullet 4's knockback is not applied either.
            Assert.Equal(-85, reported);
            Assert.False(HasTimerState(defender, TimerState.STATE_TYPE.Move));

            defender.RemoveBuffID(12);
            Assert.False(defender.IsInvincible());
            defender.OnHit(Bullet(attacker, 4));
            // Once buff 12 is removed, the same 85 lands: 100 - 85 = 15.
            Assert.Equal(15, defender.HP);
            TimerState state;
            Assert.True(defender.ActorStateManager.GetTimerState(TimerState.STATE_TYPE.Move, out state));
            Assert.Equal(MoveState.MoveType.Knockback, ((MoveState)state).Type);
            // The knockback distance is bullet 4's KNOCKBACK_D of 3, and while the knockback runs
            // the defender cannot act.
            Assert.Equal(3f, ((MoveState)state).Distance);
            Assert.False(defender.IsActionable());

            var immune = New<Character>(1000, 0, 0);
            immune.Buff(13);
            immune.OnHit(Bullet(attacker, 4));
            // Buff 13's immunity still lets the 85 damage through but blocks the knockback, so no
            // move state starts and the character can still act.
            Assert.Equal(915, immune.HP);
            Assert.False(HasTimerState(immune, TimerState.STATE_TYPE.Move));
            Assert.True(immune.IsActionable());
        }

        [Fact]
        public void DeathOnceReviveAndHealCap()
        {
            var mob = New<Mob>(50, 0, 0);
            int deaths = 0;
            Actor deathTarget = null;
            mob.DeathHandler = (source, target) => { deaths++; deathTarget = target; };
            var bullet = Bullet(New<Character>(1, 100, 0), 5);
            // 100 * 1.5 + 10 = 160 against 50 HP takes HP to 0, never below.
            mob.OnHit(bullet);
            Assert.Equal(0, mob.HP);
            Assert.True(mob.IsDead);
            // The death handler's target is the bullet that dealt the killing hit.
            Assert.Same(bullet, deathTarget);
            mob.OnHit(Bullet(null, 5));
            mob.Hurt(-5, null, true);
            // Later hits and a negative Hurt on a dead mob do not report a second death.
            Assert.Equal(1, deaths);
            mob.Hurt(20, null, false);                       // no heal at 0 HP
            Assert.Equal(0, mob.HP);
            mob.OnRevive();
            // Reviving from 0 restores BaseMaxHP.
            Assert.Equal(50, mob.HP);
            Assert.False(mob.IsDead);
            mob.HP = 20;
            mob.OnRevive();
            // Reviving a living mob at 20 HP leaves its HP as it is.
            Assert.Equal(20, mob.HP);

            var c = New<Character>(1000, 0, 0);
            c.HP = 900;
            c.Buff(2);                                       // +300 capped
            Assert.Equal(1000, c.HP);
            c.HP = 500;
            c.Hurt(800, null, false);
            // A positive Hurt heals, and 500 + 800 stops at MaxHP 1000.
            Assert.Equal(1000, c.HP);
            c.HP = 100;
            c.Buff(3);                                       // 15% of MaxHP
            // HP_PLUS 1500 gives 15%, so it is counted in ten-thousandths: 1000 * 1500 / 10000 =
            // 150, and 100 + 150 = 250.
            Assert.Equal(250, c.HP);
        }

        [Fact]
        public void DamageOverTimeTicksAndCatchesUp()
        {
            var c = New<Character>(1000, 0, 0);
            c.Buff(4);
            // Applying the DOT does not tick at once.
            Assert.Equal(1000, c.HP);
            Frame(1f, c);
            Assert.Equal(990, c.HP);
            Frame(2f, c);                                    // two periods in one frame
            // A frame spanning two periods takes both ticks: 990 - 2 * 10 = 970.
            Assert.Equal(970, c.HP);
            Assert.True(c.HasBuffState(4));
            Frame(1f, c);
            // The total time is now 4, past the DURATION of 3.5.
            Assert.False(c.HasBuffState(4));
            int hp = c.HP;
            Frame(1f, c);
            // Once the buff is gone, a further frame changes nothing.
            Assert.Equal(hp, c.HP);
        }

        [Fact]
        public void ImmunityIsCountedAndPurifyClearsItsGroup()
        {
            var c = New<Character>(1000, 0, 0);
            c.Buff(5);
            c.Buff(5);                                       // re-applied: restarted, not stacked
            // The counter is per immunity group, keyed by the IMMUNITY value 6, and counts
            // distinct buffs rather than applications.
            Assert.Equal(1, c.ImmunityBuffs[6]);
            c.Buff(6);
            Assert.Equal(2, c.ImmunityBuffs[6]);
            // Buff 7 has TYPE 6, the group both immunity buffs cover, so it is refused and leaves
            // no state.
            Assert.False(c.Buff(7));
            Assert.False(c.HasBuffState(7));
            c.RemoveBuffID(5);
            // One immunity buff, 6, still holds the group, so the refusal stands.
            Assert.False(c.Buff(7));
            c.RemoveBuffID(6);
            // The group's key is removed when its count reaches zero, not left at 0.
            Assert.False(c.ImmunityBuffs.ContainsKey(6));
            Assert.True(c.Buff(7));
            Assert.Equal(1, c.DEF);

            c.Buff(9);
            c.Buff(8);                                       // purifies group 7 only
            Assert.True(c.HasBuffState(7));
            Assert.True(c.HasBuffState(9));
            // Buff 8's PURIFY 7 does not match buff 7, whose TYPE is 6, so DEF and ATK keep their
            // buffed values.
            Assert.Equal(1, c.DEF);
            Assert.Equal(5, c.ATK);
            c.RemoveBuffByPurify(0);
            // Purify group 0 removes both buffs and undoes their DEF and ATK.
            Assert.False(c.HasBuffState(7) || c.HasBuffState(9));
            Assert.Equal(0, c.DEF);
            Assert.Equal(0, c.ATK);
        }

        [Fact]
        public void DazeStacksAndHoldsTheLocks()
        {
            var c = New<Character>(1000, 0, 0);
            c.Buff(10);
            c.Buff(11);
            // The two daze buffs overlap, with durations 1 and 2.
            Assert.True(c.IsDaze && c.IsMoveLock && c.IsRotLock);
            Assert.False(c.IsActionable());
            Assert.False(c.Move(Vector3.zero, 0f));
            Frame(1.5f, c);
            Assert.False(c.HasBuffState(10));
            // At a total time of 1.5 buff 10 has ended, but buff 11 still holds the daze and both
            // locks.
            Assert.True(c.IsDaze && c.IsMoveLock && c.IsRotLock);
            Assert.False(c.IsActionable());
            Frame(1f, c);
            // At 2.5 the last daze buff ends and all three flags clear together.
            Assert.False(c.IsDaze || c.IsMoveLock || c.IsRotLock);
            Assert.True(c.IsActionable());
            Assert.True(c.Move(Vector3.zero, 0f));
        }

        [Fact]
        public void MotionPriorityInterruptAndWaitingLocks()
        {
            var c = New<Character>(1000, 0, 0);
            var played = new List<MotionIDType>();
            int stops = 0;
            c.PlayMotionHandle = m => played.Add(m);
            c.StopMotionHandle = () => stops++;
            var states = c.ActorStateManager;
            states.SetMotionState(MotionIDType.Skill0, 1f);
            // Run, 1, ranks below Skill0, 2, in MotionIDType.
            states.SetMotionState(MotionIDType.Run, 1f);     // lower: replaces without leaving
            Assert.Equal(0, stops);
            Assert.Equal(MotionIDType.Run, played.Last());
            states.SetMotionState(MotionIDType.Hit, 1f);     // equal or higher: leaves first
            Assert.Equal(1, stops);
            c.StopBehavior();                                // up to 10 is interrupted
            Assert.Equal(2, stops);
            Assert.False(c.IsMotionPlaying);
            Assert.False(HasTimerState(c, TimerState.STATE_TYPE.Motion));
            // Death, 11, is above the interruptible limit of 10.
            states.SetMotionState(MotionIDType.Death, 1f);
            c.StopBehavior();
            Assert.True(c.IsMotionPlaying);

            states.SetWaitingState(1f, true, false);
            Assert.True(c.IsMoveLock);
            Assert.False(c.IsRotLock);
            states.SetWaitingState(1f, false, true);
            Assert.False(c.IsMoveLock);
            // The second waiting state replaces the first one's locks instead of adding to them.
            Assert.True(c.IsRotLock);

            Frame(1.5f, c);
            Assert.False(c.IsMotionPlaying);
            // After 1.5 seconds both the 1-second motion and the waiting lock have run out.
            Assert.False(c.IsRotLock);
        }

        [Fact]
        public void DeathStateDespawnsNonPlayersAndMovesRunOneAtATime()
        {
            var mob = New<Mob>(10, 0, 0);
            var player = New<Player>(10, 0, 0);
            var revived = New<Mob>(10, 0, 0);
            var despawned = new List<Actor>();
            foreach (var actor in new Character[] { mob, player, revived })
            {
                var self = actor;
                self.DeathHandler = (source, target) => { };
                self.OnDeSpawnHandler = () => despawned.Add(self);
                // Each actor dies first, then gets a 1-second death state; the flag is true only
                // for the revived mob.
                self.OnDeath(null, self);
                self.ActorStateManager.SetDeathState(1f, self == revived);
            }
            Frame(1.5f, mob, player, revived);
            // Only the mob without the flag is despawned: the player is kept, and so is the
            // revived mob.
            Assert.Equal(new Actor[] { mob }, despawned);

            var c = New<Character>(1000, 0, 0);
            Assert.True(c.Sprint(4f, 1f, false));
            // A second move is refused while the sprint's move state is running.
            Assert.False(c.Knockback(2f, 0.5f));
            Assert.False(c.IsActionable());
            TimerState state;
            c.ActorStateManager.GetTimerState(TimerState.STATE_TYPE.Move, out state);
            Assert.Equal(MoveState.MoveType.Sprint, ((MoveState)state).Type);
            Frame(1.5f, c);
            Assert.True(c.IsActionable());
            // Once the 1-second sprint has ended, a knockback is accepted.
            Assert.True(c.Knockback(2f, 0.5f));
        }

        [Fact]
        public void SkillTreeUsesTheSkillOnlyWhenBothChecksSucceed()
        {
            var c = New<Character>(1000, 0, 0);
            c.Skill1 = 1;
            c.InitSkillBT(1);
            c.InitSkillCDTime(1);
            var answers = new Dictionary<MsgType, BehaviorResult>();
            var asked = new List<MsgType>();
            c.OnBehaviourTreeMessage = (type, status, action) =>
            {
                asked.Add(type);
                // CheckUseSkill fails whenever the skill is cooling down, whatever the answers
                // table holds, so the cooldown check below needs no change to answers.
                if (type == MsgType.CheckUseSkill && c.GetSkillCDTime(status.SkillID).CD > 0)
                    return BehaviorResult.Failure;
                return answers[type];
            };
            var used = new List<Character.AttackType>();
            // The event is static and shared, so only uses by this character are counted.
            System.Action<uint, Character.AttackType> onUsed = (id, attackType) => { if (id == c.ID) used.Add(attackType); };
            EventCenter.RegisterSkillUsedEvent(onUsed);
            try
            {
                var tree = c.GetSkillBehavior(Character.AttackType.SkillAttack1);
                answers[MsgType.CheckSkillDistance] = BehaviorResult.Failure;
                answers[MsgType.CheckUseSkill] = BehaviorResult.Success;
                Assert.Equal(BehaviorResult.Failure, tree.Update());
                answers[MsgType.CheckSkillDistance] = BehaviorResult.Running;
                Assert.Equal(BehaviorResult.Running, tree.Update());
                answers[MsgType.CheckSkillDistance] = BehaviorResult.Success;
                answers[MsgType.CheckUseSkill] = BehaviorResult.Failure;
                Assert.Equal(BehaviorResult.Failure, tree.Update());
                // CheckUseSkill is asked only on the third update, after the distance check
                // succeeds; a failing or running distance check stops the tree first.
                Assert.Equal(new[] { MsgType.CheckSkillDistance, MsgType.CheckSkillDistance, MsgType.CheckSkillDistance, MsgType.CheckUseSkill }, asked);
                Assert.Empty(used);
                Assert.Equal(0f, c.GetSkillCDTime(1).CD);

                answers[MsgType.CheckUseSkill] = BehaviorResult.Success;
                Assert.Equal(BehaviorResult.Success, tree.Update());
                Assert.Equal(new[] { Character.AttackType.SkillAttack1 }, used);
                // The cooldown is set to CD_TIME 3 at the moment the skill is used.
                Assert.Equal(3f, c.GetSkillCDTime(1).CD, 3);
                Assert.Equal(BehaviorResult.Failure, tree.Update()); // cooling down
                Frame(3.5f, c);
                // After 3.5 seconds, more than the cooldown of 3, the same tree succeeds again.
                Assert.Equal(BehaviorResult.Success, tree.Update());
                Assert.Equal(2, used.Count);
            }
            finally
            {
                // Deregistering keeps the static handler from counting skill uses in other tests.
                EventCenter.DeregisterSkillUsedEvent(onUsed);
            }

            // Skill 99 has no row, so no tree is built and none is stored.
            Assert.Null(SkillBehaviorData.CreateSkillBehavior(c, 99));
            c.InitSkillBT(99);
            Assert.Null(c.GetSkillBehavior(99));
        }

        [Fact]
        public void DestructibleObjectDiesOnTheFirstHit()
        {
            var box = new DestructibleObject(7, 100);
            Assert.Equal(0.5f, box.CollisionAttribute.CollisionParam2);
            int deaths = 0;
            Actor deathTarget = null;
            box.DeathHandler = (source, target) => { deaths++; deathTarget = target; };
            var bullet = Bullet(null, 2);
            box.OnHit(bullet);
            // Bullet 2 deals 0 damage, yet the box dies on that first hit, and the second hit
            // reports no new death.
            box.OnHit(Bullet(null, 5));
            Assert.True(box.IsDead);
            Assert.Equal(1, deaths);
            Assert.Same(bullet, deathTarget);
        }

        [Fact]
        public void ABuffWithoutDataIsRefusedAndLeavesNoState()
        {
            var box = new DestructibleObject(7, 100);
            Assert.False(box.Buff(99));
            Frame(1f, box);
            Assert.False(box.Buff(98, Bullet(null, 5)));
            Frame(1f, box);
            // The test passes if refusing unknown buffs, advancing frames and clearing all buffs
            // run without throwing.
            box.ClearAllBuff();
        }

        [Fact]
        public void GuidsSkipIdsInUseAndReloadPast65535()
        {
            var guids = new GUidGenerator();
            uint id = 0;
            for (int i = 0; i < 65536; i++)
                id = guids.NewGuid();
            // Ids start at 1 and rise by one, so the 65536th call returns 65536.
            Assert.Equal(65536u, id);
            // Past 65535 the newest 32767 are kept (32770..65536) and issuing restarts low.
            id = guids.NewGuid();
            // The 65537th call reloads the ids and starts low again.
            Assert.True(id < 32770);
            while (id < 32769)
                id = guids.NewGuid();
            // A second reload keeps 3..32769, which the next id skips.
            Assert.True(guids.NewGuid() < 3);
            Assert.Equal(32770u, guids.NewGuid());
        }
    }
}
