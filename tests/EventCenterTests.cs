/*
 * Exercises the static EventCenter registry: each Register method ties a callback to an event
 * kind, optionally keyed by a name or id, each Invoke method calls the matching callbacks, and
 * each Deregister method removes them. Because the registry is static and outlives a test, every
 * callback registered here is removed again, in the second test inside a finally block so a
 * failing assertion cannot leave listeners behind for other tests. The tests also pin down
 * dispatch rules: keys must match exactly, all-mob death listeners run before per-mob ones, and
 * callbacks run in registration order.
 */
using System;
using System.Collections.Generic;
using Xunit;
using Zenlebex.Sqs.Common;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Tests
{
    public class EventCenterTests
    {
        [Fact]
        public void EachEventReachesItsRegisteredCallbacksUntilDeregistered()
        {
            // Every callback appends a line to this list, so the order of the list is the order in
            // which the callbacks ran.
            var heard = new List<string>();
            Action<string> click = name => heard.Add("click " + name);
            Action<string> complete = name => heard.Add("complete " + name);
            Action<uint, uint, bool> destroy = (mob, by, boss) => heard.Add("destroy " + mob + " " + by);
            Action<uint, uint, bool> death = (mob, by, boss) => heard.Add("death " + mob + " " + by);
            Action<uint, AttributeCompareCondition.AttributeType, float> attribute = (id, type, share) => heard.Add("hp " + id + " " + share);
            Action<uint, int> level = (id, lv) => heard.Add("level " + id + " " + lv);
            Action conversation = () => heard.Add("conversation");
            Action<uint, Character.AttackType> skill = (id, type) => heard.Add("skill " + id + " " + type);
            Action<bool[]> flags = values => heard.Add("flags " + values.Length);
            Action<int> openUI = id => heard.Add("ui " + id);
            Action<uint> playerDead = id => heard.Add("dead " + id);
            Action<int> itemBuff = id => heard.Add("buff " + id);
            Action<ulong> equip = id => heard.Add("equip " + id);
            Action<string, InteractionManager.TriggerEvent, float> trigger = (name, e, time) => heard.Add("trigger " + name + " " + e);

            EventCenter.RegisterButtonClickEvent("ok", click);
            EventCenter.RegisterEventCompleteEvent("intro", complete);
            EventCenter.RegisterMobDestroyEvent(7, destroy);
            EventCenter.RegisterMobDeathEvent(8, death);
            EventCenter.RegisterAttributeChangedEvent(AttributeCompareCondition.AttributeType.HP, attribute);
            EventCenter.RegisterLevelChangedEvent(level);
            EventCenter.RegisterConversationEndEvent(conversation);
            EventCenter.RegisterSkillUsedEvent(skill);
            EventCenter.RegisterEventFlagChangedEvent(1, flags);
            EventCenter.RegisterOpenUIEvent(3, openUI);
            EventCenter.RegistePlayerDeadEvent(4, playerDead);
            EventCenter.RegisterItemBuffUsedEvent(itemBuff);
            EventCenter.RegisterCharEquipChangedEvent(equip);
            // The trigger callback is registered with EventCenter but raised below through
            // InteractionManager.RaiseTriggerEvent, so that path must reach EventCenter's trigger
            // listeners.
            EventCenter.RegisterTriggerEvent("gate", trigger);
            // Raising every event through one delegate lets the same sequence run twice: once
            // expecting each callback to answer, once expecting silence.
            Action raiseAll = () =>
            {
                EventCenter.InvokeButtonClickEvent("ok");
                EventCenter.InvokeEventCompleteEvent("intro");
                EventCenter.InvokeMobDestroyEvent(7, 2, false);
                EventCenter.InvokeMobDeathEvent(8, 2, false);
                EventCenter.InvokeAttributeChangedEvent(5, AttributeCompareCondition.AttributeType.HP, 0.5f);
                EventCenter.InvokeLevelChangedEvent(5, 12);
                EventCenter.InvokeConversationEndEvent();
                EventCenter.InvokeSkillUsedEvent(5, Character.AttackType.SkillAttack2);
                EventCenter.InvokeEventFlagChangedEvent(1, new bool[2]);
                EventCenter.InvokeOpenUIEvent(3);
                EventCenter.InvokePlayerDeadEvent(4);
                EventCenter.InvokeItemBuffUsedEvent(6);
                EventCenter.InvokeCharEquipChangedEvent(9);
                InteractionManager.RaiseTriggerEvent("gate", InteractionManager.TriggerEvent.Enter, 0f);
            };

            raiseAll();
            // Each key matches its registration: button ok, event intro, mob 7 for destroy, mob 8
            // for death, HP for attributes, flag 1, UI 3 and player 4; the keyless events answer
            // to any id.
            Assert.Equal(new[] { "click ok", "complete intro", "destroy 7 2", "death 8 2", "hp 5 0.5", "level 5 12", "conversation",
                "skill 5 SkillAttack2", "flags 2", "ui 3", "dead 4", "buff 6", "equip 9", "trigger gate Enter" }, heard);

            EventCenter.DeregisterButtonClickEvent("ok", click);
            EventCenter.DeregisterEventCompleteEvent("intro", complete);
            EventCenter.DeregisterMobDestroyEvent(7, destroy);
            EventCenter.DeregisterMobDeathEvent(8, death);
            EventCenter.DeregisterAttributeChangedEvent(AttributeCompareCondition.AttributeType.HP, attribute);
            EventCenter.DeregisterLevelChangedEvent(level);
            EventCenter.DeregisterConversationEndEvent(conversation);
            EventCenter.DeregisterSkillUsedEvent(skill);
            EventCenter.DeregisterEventFlagChangedEvent(1, flags);
            EventCenter.DeregisterOpenUIEvent(3, openUI);
            EventCenter.DeregisterPlayerDeadEvent(4, playerDead);
            EventCenter.DeregisterItemBuffUsedEvent(itemBuff);
            EventCenter.DeregisterCharEquipChangedEvent(equip);
            EventCenter.DeregisterTriggerEvent("gate", trigger);
            // Clearing before the second run means any line recorded now would come from a
            // callback that deregistration did not remove.
            heard.Clear();
            raiseAll();
            Assert.Empty(heard);
        }

        [Fact]
        public void EventsGoOnlyToTheirNameAndDeathsRunInTheirOrder()
        {
            var heard = new List<string>();
            Action<string> click = name => heard.Add("click " + name);
            Action<uint, uint, bool> all = (mob, by, boss) => heard.Add("all " + mob);
            Action<uint, uint, bool> one = (mob, by, boss) => heard.Add("one " + mob);
            Action<uint, uint> bossDeath = (mob, by) => heard.Add("boss death " + mob);
            Action<uint, uint> bossDestroy = (mob, by) => heard.Add("boss destroy " + mob);
            EventCenter.RegisterButtonClickEvent("ok", click);
            EventCenter.RegisterAllMobDeathEvent(all);
            EventCenter.RegisterMobDeathEvent(21, one);
            EventCenter.RegisterBossDeathEvent(bossDeath);
            EventCenter.RegisterBossDestroyEvent(bossDestroy);
            try
            {
                // A click on cancel must not reach the callback keyed to ok.
                EventCenter.InvokeButtonClickEvent("cancel");
                // Mob 21 dying as a boss reaches three listeners in a fixed order: the all-mob
                // listener, then the one keyed to 21, then the boss death listener; mob 22, not a
                // boss and with no keyed listener, reaches only the all-mob one.
                EventCenter.InvokeMobDeathEvent(21, 1, true);
                EventCenter.InvokeMobDeathEvent(22, 1, false);
                // Destroying a boss reaches the boss destroy listeners but not the all-mob ones.
                EventCenter.InvokeMobDestroyEvent(23, 1, true);
                Assert.Equal(new[] { "all 21", "one 21", "boss death 21", "all 22", "boss destroy 23" }, heard);

                // A callback added while an event runs hears only the next one.
                heard.Clear();
                Action<string> late = name => heard.Add("late " + name);
                // Each run of adder registers late once; adder runs only during the first ok click
                // because it is deregistered before the second, so late is registered exactly once
                // and answers once.
                Action<string> adder = name => EventCenter.RegisterButtonClickEvent("ok", late);
                EventCenter.RegisterButtonClickEvent("ok", adder);
                EventCenter.InvokeButtonClickEvent("ok");
                EventCenter.DeregisterButtonClickEvent("ok", adder);
                EventCenter.InvokeButtonClickEvent("ok");
                EventCenter.DeregisterButtonClickEvent("ok", late);
                // The first click gives only click ok, as late was added mid-dispatch; the second
                // gives click ok then late ok, in registration order.
                Assert.Equal(new[] { "click ok", "click ok", "late ok" }, heard);
            }
            finally
            {
                EventCenter.DeregisterButtonClickEvent("ok", click);
                EventCenter.DeregisterAllMobDeathEvent(all);
                EventCenter.DeregisterMobDeathEvent(21, one);
                EventCenter.DeregisterBossDeathEvent(bossDeath);
                EventCenter.DeregisterBossDestroyEvent(bossDestroy);
            }
        }
    }
}
