/*
 * Drives the event system end to end: level events are built from XML, started, and then satisfied
 * by raising EventCenter and InteractionManager events, with frames stepped by hand so timed
 * actions can be measured. Each test gets a fresh TestUtility installed as EventSystem.Utility in
 * the constructor and replaced by a plain EventSystemUtility in Dispose, since xUnit builds one
 * instance per test and disposes it afterwards. The utility supplies the player and event flags
 * that conditions read and records flags that finished events write. Button and trigger names
 * carry a per-test prefix so raised events match only the events under test.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Xunit;
using Zenlebex.Sqs.Common;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Tests
{
    public class EventSystemTests : IDisposable
    {
        /// <summary>
        /// A host's utility: one player, its flags, and a flag write that tells the flag listeners.
        /// </summary>
        private class TestUtility : EventSystemUtility
        {
            /// <summary>
            /// Only this id has a player and has its flag writes announced; set it before starting
            /// events that read the player or flags.
            /// </summary>
            public uint Owner;
            public Player Player;
            public Dictionary<int, bool> Flags = new Dictionary<int, bool>();

            public override Player GetPlayer(uint id)
            {
                // Any other id gets null, which is how a test models an owner with no player.
                return id == Owner ? Player : null;
            }

            public override bool[] GetPlayerEventFlag(uint id, int[] indexs)
            {
                bool[] values = new bool[indexs.Length];
                for (int i = 0; i < indexs.Length; i++)
                    values[i] = Flags.ContainsKey(indexs[i]) && Flags[indexs[i]];
                return values;
            }

            public override void SetPlayerEventFlag(int index, bool value)
            {
                Flags[index] = value;
                // The announcement carries an empty array, so listeners cannot take the new values
                // from it; the write comes first so that a listener reading the flags back sees
                // it.
                EventCenter.InvokeEventFlagChangedEvent(Owner, new bool[0]);
            }
        }

        private readonly TestUtility _utility = new TestUtility();

        public EventSystemTests()
        {
            EventSystem.Utility = _utility;
        }

        public void Dispose()
        {
            EventSystem.Utility = new EventSystemUtility();
        }

        private static XmlNode Xml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        private static LevelEvent Start(uint owner, string xml)
        {
            // The owner id passed here is the one that conditions compare with event ids and use
            // for the player and flag lookups.
            LevelEvent levelEvent = (LevelEvent)new LevelEvent(owner, null).FromXml(Xml(xml));
            levelEvent.Start();
            return levelEvent;
        }

        /// <summary>Each frame as a host makes it: the clock steps, then the event system runs.</summary>
        private static void Frame(float delta)
        {
            // The clock steps first so that Time.deltaTime, read next, is this frame's delta.
            Time.AdvanceFrame(delta);
            EventSystem.Update(Time.deltaTime);
        }

        [Fact]
        public void LoadedEventRunsItsActionsInOrderOnceSatisfiedThenCompletes()
        {
            _utility.Owner = 101;
            List<string> completed = new List<string>();
            EventCenter.RegisterEventCompleteEvent("Tutorial", name => completed.Add(name));
            EventSystem.LoadEvents(101, Xml(
                "<Events><LevelEvent Name='Tutorial' FlagID='4'>" +
                "<ButtonClickCondition ButtonName='job.start'/>" +
                "<Actions><LogAction Log='tutorial begins'/>" +
                "<WaitButtonClickAction ButtonName='job.next'/>" +
                "<WaitAction Time='1'/></Actions>" +
                "</LevelEvent></Events>"));

            // Before the condition, the second click and frames do nothing.
            EventCenter.InvokeButtonClickEvent("job.next");
            // Five seconds pass before the condition is met, and they must not count toward the
            // later one-second wait.
            Frame(5f);
            // This click meets the condition: the log action runs and the event stops at the
            // button wait.
            EventCenter.InvokeButtonClickEvent("job.start");
            // The wait has not begun while the button action waits.
            Frame(5f);
            Assert.Empty(completed);

            // job.next ends the button wait, and the one-second wait starts from zero.
            EventCenter.InvokeButtonClickEvent("job.next");
            Frame(0.5f);
            Assert.Empty(completed);
            Assert.False(_utility.Flags.ContainsKey(4));
            // 0.5 plus 0.6 is 1.1 seconds, past the one-second wait, so the event completes,
            // announces Tutorial and writes flag 4 as true; at 0.5 nothing had been written.
            Frame(0.6f);
            Assert.Equal(new[] { "Tutorial" }, completed);
            Assert.True(_utility.Flags[4]);

            // Finished, it no longer listens.
            EventCenter.InvokeButtonClickEvent("job.start");
            EventCenter.InvokeButtonClickEvent("job.next");
            Frame(2f);
            Assert.Single(completed);
        }

        [Fact]
        public void UpdateCallbackMayRemoveItselfWhileRunning()
        {
            List<float> heard = new List<float>();
            Action<float> once = null;
            // once refers to itself to deregister, so it is declared null first and assigned
            // afterwards.
            once = delta => { heard.Add(delta); EventSystem.RemoveUpdateCallbacks(once); };
            Action<float> always = delta => heard.Add(-delta);
            EventSystem.AddUpdateCallbacks(once);
            EventSystem.AddUpdateCallbacks(always);
            EventSystem.Update(0.25f);
            EventSystem.Update(0.5f);
            EventSystem.RemoveUpdateCallbacks(always);
            EventSystem.Update(1f);
            // 0.25 then -0.25 show that a callback removing itself mid-update does not stop the
            // next one in that update; the 0.5 update reaches only always, and the 1 update
            // reaches nothing.
            Assert.Equal(new[] { 0.25f, -0.25f, -0.5f }, heard);
        }

        [Fact]
        public void AndOrNotCombineTheirChildren()
        {
            string andOr = "<LevelEvent Name='andOr'><AndCondition><ButtonClickCondition ButtonName='lg.a'/>" +
                "<OrCondition><ButtonClickCondition ButtonName='lg.b'/><ButtonClickCondition ButtonName='lg.c'/></OrCondition>" +
                "</AndCondition></LevelEvent>";
            // Needs a and either b or c: clicking c alone leaves the And waiting, then a completes
            // it.
            LevelEvent both = Start(1, andOr);
            EventCenter.InvokeButtonClickEvent("lg.c");
            Assert.False(both.IsFinish);
            EventCenter.InvokeButtonClickEvent("lg.a");
            Assert.True(both.IsFinish);

            // A renamed copy, so its clicks cannot reach the first event; a alone fails the Or
            // branch and it stays unfinished.
            LevelEvent onlyA = Start(2, andOr.Replace("lg.", "lg2."));
            EventCenter.InvokeButtonClickEvent("lg2.a");
            Assert.False(onlyA.IsFinish);

            string not = "<LevelEvent Name='not'><AndCondition><ButtonClickCondition ButtonName='nt.a'/>" +
                "<NotCondition><ButtonClickCondition ButtonName='nt.n'/></NotCondition></AndCondition></LevelEvent>";
            // Not of an unclicked button holds, so clicking a is enough.
            LevelEvent notClicked = Start(3, not);
            EventCenter.InvokeButtonClickEvent("nt.a");
            Assert.True(notClicked.IsFinish);

            // Once n is clicked the Not fails, and the later click on a cannot finish the event.
            LevelEvent clicked = Start(4, not.Replace("nt.", "nt2."));
            EventCenter.InvokeButtonClickEvent("nt2.n");
            EventCenter.InvokeButtonClickEvent("nt2.a");
            Assert.False(clicked.IsFinish);
        }

        [Fact]
        public void PreConditionNeedsAllItsFlagsAndHearsTheirChange()
        {
            _utility.Owner = 201;
            _utility.Flags[1] = true;
            // Flag 1 is set but flag 2 is not, so the precondition fails at start.
            LevelEvent pre = Start(201, "<LevelEvent Name='pre'><PreCondition FlagIDs='1, 2'/></LevelEvent>");
            Assert.False(pre.IsFinish);

            // Another event of the owner finishing sets flag 2, which the host announces.
            LevelEvent setter = Start(201, "<LevelEvent Name='setter' FlagID='2'><ButtonClickCondition ButtonName='pre.go'/></LevelEvent>");
            // The setter finishing writes flag 2 through the utility, whose announcement for owner
            // 201 lets pre see both flags true and finish.
            EventCenter.InvokeButtonClickEvent("pre.go");
            Assert.True(setter.IsFinish);
            Assert.True(pre.IsFinish);

            // An empty flag list is met at once, as is a list whose flags are already all true.
            Assert.True(Start(201, "<LevelEvent Name='empty'><PreCondition FlagIDs=''/></LevelEvent>").IsFinish);
            Assert.True(Start(201, "<LevelEvent Name='set'><PreCondition FlagIDs='1'/></LevelEvent>").IsFinish);
        }

        [Fact]
        public void LevelAndHitPointShareAreReadFromThePlayerThenFromTheirChangeEvents()
        {
            _utility.Owner = 301;
            _utility.Player = new Player();
            _utility.Player.LV = 5;
            _utility.Player.BaseMaxHP = 120;
            _utility.Player.HP = 30;

            // The player is level 5, below 10, so the condition starts unmet; a change for owner
            // 302 is ignored and only 301's change to 10 meets it.
            LevelEvent level = Start(301, "<LevelEvent Name='lv'><LevelCondition Level='10' Operator='GreaterOrEqual'/></LevelEvent>");
            Assert.False(level.IsFinish);
            EventCenter.InvokeLevelChangedEvent(302, 10);
            Assert.False(level.IsFinish);
            EventCenter.InvokeLevelChangedEvent(301, 10);
            Assert.True(level.IsFinish);
            // Equal to the stored level 5, this condition is met as soon as it starts.
            Assert.True(Start(301, "<LevelEvent Name='lv5'><LevelCondition Level='5' Operator='Equal'/></LevelEvent>").IsFinish);

            // 30 of 120 is a share of 0.25.
            Assert.True(Start(301, "<LevelEvent Name='hp'><AttributeCompareCondition AttributeType='HP' Proportion='0.2' " +
                "Operator='Greater' DisableWhenFinish='true'/></LevelEvent>").IsFinish);
            // 0.25 is not lesser than 0.2, so this one waits; owner 302's share is ignored and
            // 301's share of 0.1 meets it.
            LevelEvent low = Start(301, "<LevelEvent Name='hpLow'><AttributeCompareCondition AttributeType='HP' Proportion='0.2' " +
                "Operator='Lesser' DisableWhenFinish='true'/></LevelEvent>");
            Assert.False(low.IsFinish);
            EventCenter.InvokeAttributeChangedEvent(302, AttributeCompareCondition.AttributeType.HP, 0.1f);
            Assert.False(low.IsFinish);
            EventCenter.InvokeAttributeChangedEvent(301, AttributeCompareCondition.AttributeType.HP, 0.1f);
            Assert.True(low.IsFinish);

            // Without a player the conditions are not met.
            Assert.False(Start(399, "<LevelEvent Name='nobody'><LevelCondition Level='0' Operator='GreaterOrEqual'/></LevelEvent>").IsFinish);
        }

        [Fact]
        public void TriggerConditionCountsEntersAndLongStaysBetweenExits()
        {
            // Counts enters on tr.door only: the exit does not reset the count and another
            // trigger's enter is ignored, so the second door enter makes two.
            LevelEvent enter = Start(1, "<LevelEvent Name='enter'><TriggerEventCondition TriggerName='tr.door' " +
                "TargetEventType='Enter' Time='0' Count='2'/></LevelEvent>");
            InteractionManager.RaiseTriggerEvent("tr.door", InteractionManager.TriggerEvent.Enter, 0f);
            InteractionManager.RaiseTriggerEvent("tr.door", InteractionManager.TriggerEvent.Exit, 0f);
            InteractionManager.RaiseTriggerEvent("tr.other", InteractionManager.TriggerEvent.Enter, 0f);
            Assert.False(enter.IsFinish);
            InteractionManager.RaiseTriggerEvent("tr.door", InteractionManager.TriggerEvent.Enter, 0f);
            Assert.True(enter.IsFinish);

            // A stay counts once it passes one second, and once per visit: 0.5 is too short, 1.5
            // counts one, and 3 belongs to the same visit and adds nothing.
            LevelEvent stay = Start(1, "<LevelEvent Name='stay'><TriggerEventCondition TriggerName='tr.zone' " +
                "TargetEventType='Stay' Time='1' Count='2'/></LevelEvent>");
            InteractionManager.RaiseTriggerEvent("tr.zone", InteractionManager.TriggerEvent.Stay, 0.5f);
            InteractionManager.RaiseTriggerEvent("tr.zone", InteractionManager.TriggerEvent.Stay, 1.5f);
            InteractionManager.RaiseTriggerEvent("tr.zone", InteractionManager.TriggerEvent.Stay, 3f);
            Assert.False(stay.IsFinish);
            // The exit ends the visit, so the next stay of 1.2 seconds counts again, making two.
            InteractionManager.RaiseTriggerEvent("tr.zone", InteractionManager.TriggerEvent.Exit, 3f);
            InteractionManager.RaiseTriggerEvent("tr.zone", InteractionManager.TriggerEvent.Stay, 1.2f);
            Assert.True(stay.IsFinish);
        }

        [Fact]
        public void MobAndSkillConditionsCountOnlyWhatConcernsThem()
        {
            // SelfKill requires the owner as killer: mob 7 killed by 402 and mob 9, not listed,
            // are ignored; 7 and then 8 killed by 401 make two, and the boss flag on 8 does not
            // stop it.
            LevelEvent death = Start(401, "<LevelEvent Name='death'><MobDeathCondition MobIds='7, 8' Count='2' SelfKill='true'/></LevelEvent>");
            EventCenter.InvokeMobDeathEvent(7, 402, false);
            EventCenter.InvokeMobDeathEvent(9, 401, false);
            EventCenter.InvokeMobDeathEvent(7, 401, false);
            Assert.False(death.IsFinish);
            EventCenter.InvokeMobDeathEvent(8, 401, true);
            Assert.True(death.IsFinish);

            // Without a SelfKill attribute a destroy by 402 counts, as long as the mob id is 17.
            LevelEvent destroy = Start(401, "<LevelEvent Name='destroy'><MobDestroyCondition MobIds='17'/></LevelEvent>");
            EventCenter.InvokeMobDestroyEvent(18, 402, false);
            Assert.False(destroy.IsFinish);
            EventCenter.InvokeMobDestroyEvent(17, 402, false);
            Assert.True(destroy.IsFinish);

            LevelEvent skill = Start(401, "<LevelEvent Name='skill'><UseSkillCondition AttackType='SkillAttack2'/></LevelEvent>");
            // Both user id and attack type must match, so 402's use and 401's SkillAttack1 are
            // skipped.
            EventCenter.InvokeSkillUsedEvent(402, Character.AttackType.SkillAttack2);
            EventCenter.InvokeSkillUsedEvent(401, Character.AttackType.SkillAttack1);
            Assert.False(skill.IsFinish);
            EventCenter.InvokeSkillUsedEvent(401, Character.AttackType.SkillAttack2);
            Assert.True(skill.IsFinish);
        }

        [Fact]
        public void ResetEventActionRestartsTheOwnersNamedEvent()
        {
            int doorDone = 0;
            EventCenter.RegisterEventCompleteEvent("rs.Door", name => doorDone++);
            // Owner 501 has two events: rs.Door waits one second after its click, and rs.Again
            // resets rs.Door.
            EventSystem.LoadEvents(501, Xml(
                "<Events><LevelEvent Name='rs.Door'><ButtonClickCondition ButtonName='rs.open'/>" +
                "<Actions><WaitAction Time='1'/></Actions></LevelEvent>" +
                "<LevelEvent Name='rs.Again'><ButtonClickCondition ButtonName='rs.again'/>" +
                "<Actions><ResetEventAction EventName='rs.Door'/></Actions></LevelEvent></Events>"));
            // Another owner's event of the same name is left alone.
            EventSystem.LoadEvents(502, Xml("<Events><LevelEvent Name='rs.Door'><ButtonClickCondition ButtonName='rs.never'/></LevelEvent></Events>"));

            EventCenter.InvokeButtonClickEvent("rs.open");
            Frame(0.6f);
            // Reset while its wait runs: the wait starts over.
            EventSystem.ResetEvent(501, "rs.Door");
            // Had the wait kept running, 0.6 plus 0.6 would be 1.2 and it would have completed; no
            // completion shows the reset returned the event to waiting for its click.
            Frame(0.6f);
            Assert.Equal(0, doorDone);
            EventCenter.InvokeButtonClickEvent("rs.open");
            Frame(1f);
            Assert.Equal(1, doorDone);

            EventCenter.InvokeButtonClickEvent("rs.open");
            // A finished rs.Door ignores further clicks until rs.Again resets it.
            Frame(1f);
            Assert.Equal(1, doorDone);
            EventCenter.InvokeButtonClickEvent("rs.again");
            EventCenter.InvokeButtonClickEvent("rs.open");
            Frame(1f);
            Assert.Equal(2, doorDone);

            // An unknown name is only logged.
            EventSystem.ResetEvent(501, "rs.Missing");
        }

        [Fact]
        public void ControlActionReachesTheRegisteredObjectWithItsParameters()
        {
            List<object[]> moves = new List<object[]>();
            List<InteractionManager.InteractiveAction> kinds = new List<InteractionManager.InteractiveAction>();
            // The handler records the action kind and its parameter array, one entry per call.
            InteractionManager.RegisterInteractiveObject("ia.chest", (action, param) => { kinds.Add(action); moves.Add(param); });

            Start(1, "<LevelEvent Name='ia'><ButtonClickCondition ButtonName='ia.go'/><Actions>" +
                "<ControlInteractiveObjAction Target='ia.chest' Action='PlayMotion' MotionID='Victory'/>" +
                "<ControlInteractiveObjAction Target='ia.chest' Action='ChangeTransform' Position='(1, 2, 3)' Rotation='(0, 0, 0)' Time='2'/>" +
                "<ControlInteractiveObjAction Target='ia.nobody' Action='Destroy' Time='1'/>" +
                "<ControlInteractiveObjAction Target='ia.chest' Action='Destroy' Time='3'/>" +
                "</Actions></LevelEvent>");
            // All actions run during this click with no frame stepped, so the timed ones pass
            // their duration to the object as a parameter.
            EventCenter.InvokeButtonClickEvent("ia.go");
            // Three calls, not four: the action aimed at ia.nobody finds no registered object and
            // is dropped.
            Assert.Equal(new[] { InteractionManager.InteractiveAction.PlayMotion, InteractionManager.InteractiveAction.ChangeTransform,
                InteractionManager.InteractiveAction.Destroy }, kinds);
            // Parameter layouts: PlayMotion puts the motion id first, ChangeTransform puts the
            // position first and the time third, and Destroy puts its time first.
            Assert.Equal(MotionIDType.Victory, moves[0][0]);
            Vector3 position = (Vector3)moves[1][0];
            Assert.Equal(new[] { 1f, 2f, 3f }, new[] { position.x, position.y, position.z });
            Assert.Equal(2f, moves[1][2]);
            Assert.Equal(3f, moves[2][0]);

            // Skipped, a timed action is applied at once.
            ControlInteractiveObjAction skipped = new ControlInteractiveObjAction(new LevelEvent(1, null));
            skipped.FromXml(Xml("<ControlInteractiveObjAction Target='ia.chest' Action='ChangeTransform' Position='(0, 0, 0)' " +
                "Rotation='(0, 90, 0)' Time='2' CanSkip='true'/>"));
            skipped.Skip();
            skipped.ProcessAction();
            // The skipped transform arrives as a fourth call with time 0 instead of 2.
            Assert.Equal(0f, moves[3][2]);

            InteractionManager.DeregisterInteractiveObject("ia.chest");
            // After deregistration, acting on ia.chest calls nothing, so the count stays at four.
            InteractionManager.ActInteractiveObject("ia.chest", InteractionManager.InteractiveAction.Destroy, new object[] { 0f });
            Assert.Equal(4, moves.Count);
        }

        [Fact]
        public void UnknownNodesGiveNoChildAndAreDropped()
        {
            LevelEvent parent = new LevelEvent(1, null);
            // An unknown node name yields null rather than an exception.
            Assert.Null(EventSystem.LoadChildFromXml(Xml("<BogusCondition/>"), parent));

            int done = 0;
            EventCenter.RegisterEventCompleteEvent("un", name => done++);
            LevelEvent levelEvent = Start(1, "<LevelEvent Name='un'><BogusCondition/><ButtonClickCondition ButtonName='un.go'/>" +
                "<Actions><BogusAction/></Actions></LevelEvent>");
            EventCenter.InvokeButtonClickEvent("un.go");
            // The bogus condition and action are dropped, so the button alone finishes the event
            // and it completes exactly once.
            Assert.True(levelEvent.IsFinish);
            Assert.Equal(1, done);
        }
    }
}
