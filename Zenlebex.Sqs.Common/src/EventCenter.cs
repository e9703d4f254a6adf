/*
 * Holds one shared set of callback lists for game events, and lets any code register, deregister
 * and raise them through static methods. Every static method goes through the lazily created
 * single instance, so the first call of any kind creates it, and its constructor hooks it to
 * InteractionManager.TriggerEventRaised. Some events are kept in dictionaries keyed by a name or
 * ID, with each entry a multicast delegate seeded with an empty lambda. The others are single
 * multicast fields seeded the same way. Raising a keyed event calls only the handlers under that
 * key, in registration order, and the mob death and destroy methods also fan out to the boss
 * lists.
 */
using System;
using System.Collections.Generic;
using AttackType = Zenlebex.Sqs.Common.Class.Character.AttackType;

namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// 事件工具，提供对一些游戏工具事件的管理
    /// </summary>
    public class EventCenter
    {
        /// <summary>
        /// Backing field for the lazy singleton; it stays null until the first static call reads
        /// Instance.
        /// </summary>
        private static EventCenter instance;

        /// <summary>
        /// Every public static method routes through this property, so no caller creates the
        /// object, and the constructor's subscription happens as a side effect of whichever call
        /// comes first.
        /// </summary>
        private static EventCenter Instance
        {
            get
            {
                // Created on first read and reused afterwards; the check holds no lock.
                if (instance == null)
                {
                    instance = new EventCenter();
                }
                return instance;
            }
        }

        #region 单例

        /// <summary>
        /// Private, so the only instance is the one built by Instance.
        /// </summary>
        private EventCenter()
        {
            // Trigger events arrive through this subscription rather than a public Invoke method,
            // so trigger callbacks can only fire once the singleton exists; RegisterTriggerEvent
            // creates it through Instance.
            InteractionManager.TriggerEventRaised += OnTriggerEventRaised;
        }

        #endregion #单例

        #region 点击事件
        /// <summary>
        /// 按钮的事件回调
        /// </summary>
        private Dictionary<string, Action<string>> _onButtonClickCallbacks = new Dictionary<string, Action<string>>();
        
        /// <summary>
        /// 注册按钮的点击事件
        /// </summary>
        /// <param name="name"></param>
        /// <param name="action"></param>
        public static void RegisterButtonClickEvent(string name, Action<string> action)
        {
            // The first registration for a name seeds an empty lambda, so the entry is never null
            // and later += or -= on it always has a delegate to combine with.
            if (!Instance._onButtonClickCallbacks.ContainsKey(name))
            {
                Instance._onButtonClickCallbacks.Add(name, (btnName) => { });
            }
            // Adding the same delegate twice puts it in the list twice, and a click then calls it
            // twice; each Deregister call removes one copy.
            Instance._onButtonClickCallbacks[name] += action;
        }

        /// <summary>
        /// 取消注册按钮的点击事件
        /// </summary>
        /// <param name="name"></param>
        /// <param name="action"></param>
        public static void DeregisterButtonClickEvent(string name, Action<string> action)
        {
            // Unknown names are ignored. Removing the last real handler leaves the seeded empty
            // lambda, so the key stays and later invokes still find a callable delegate.
            if (Instance._onButtonClickCallbacks.ContainsKey(name))
            {
                Instance._onButtonClickCallbacks[name] -= action;
            }
        }

        /// <summary>
        /// 发送按钮的点击事件
        /// </summary>
        /// <param name="btnName"></param>
        public static void InvokeButtonClickEvent(string btnName)
        {
            Action<string> e;
            // A name with no registration is skipped silently. Otherwise the seed runs first, then
            // handlers in registration order, and an exception from one stops the rest and reaches
            // the caller.
            if (Instance._onButtonClickCallbacks.TryGetValue(btnName, out e))
            {
                e(btnName);
            }
        }
        #endregion 点击事件
        #region Trigger事件

        /// <summary>
        /// Trigger callbacks keyed by name; each handler receives the name, the trigger event kind
        /// and the float that InteractionManager passes, unchanged.
        /// </summary>
        private Dictionary<string, Action<string, InteractionManager.TriggerEvent, float>> _triggerEventCallbacks =
            new Dictionary<string, Action<string, InteractionManager.TriggerEvent, float>>();

        public static void RegisterTriggerEvent(string name, Action<string, InteractionManager.TriggerEvent, float> callback)
        {
            if (!Instance._triggerEventCallbacks.ContainsKey(name))
            {
                // Same seeding rule as the button registry, so the += below never combines with a
                // missing entry.
                Instance._triggerEventCallbacks.Add(name, (triggerName, triggerEvent, time) =>{});
            } 
            Instance._triggerEventCallbacks[name] += callback;
        }

        public static void DeregisterTriggerEvent(string name, Action<string, InteractionManager.TriggerEvent, float> callback)
        {
            if (Instance._triggerEventCallbacks.ContainsKey(name))
            {
                Instance._triggerEventCallbacks[name] -= callback;
            }
        }

        /// <summary>
        /// Handler for InteractionManager.TriggerEventRaised. It reads through Instance, which is
        /// this same object, and drops names that no one has registered.
        /// </summary>
        private void OnTriggerEventRaised(string name, InteractionManager.TriggerEvent triggerEvent, float time)
        {
            Action<string, InteractionManager.TriggerEvent, float> e;
            if (Instance._triggerEventCallbacks.TryGetValue(name, out e))
            {
                e(name, triggerEvent, time);
            }
        }

        #endregion Trigger事件

        #region EventComplete事件

        /// <summary>
        /// Completion callbacks keyed by name; the name is handed back to each handler, so one
        /// delegate can serve several names.
        /// </summary>
        private Dictionary<string, Action<string>> _eventCompleteCallbacks =
            new Dictionary<string, Action<string>>();

        public static void RegisterEventCompleteEvent(string name, Action<string> callback)
        {
            if (!Instance._eventCompleteCallbacks.ContainsKey(name))
            {
                Instance._eventCompleteCallbacks.Add(name, (eventName) => { });
            }
            Instance._eventCompleteCallbacks[name] += callback;
        }

        public static void DeregisterEventCompleteEvent(string name, Action<string> callback)
        {
            if (Instance._eventCompleteCallbacks.ContainsKey(name))
            {
                Instance._eventCompleteCallbacks[name] -= callback;
            }
        }

        public static void InvokeEventCompleteEvent(string name)
        {
            Action<string> e;
            // Unregistered names do nothing; registered ones call the seed and then each handler
            // with the same name.
            if (Instance._eventCompleteCallbacks.TryGetValue(name, out e))
            {
                e(name);
            }
        }

        #endregion EventComplete事件

        #region 怪物死亡事件

        /// <summary>
        /// Destroy callbacks keyed by mob ID; handlers get the mob ID, the attacker ID and the boss
        /// flag.
        /// </summary>
        private Dictionary<uint, Action<uint, uint, bool>> _mobDestroyCallbacks = new Dictionary<uint, Action<uint, uint, bool>>();

        /// <summary>
        /// 注册怪物死亡事件,在怪物remove后触发
        /// </summary>
        /// <param name="mobID"></param>
        /// <param name="callback"></param>
        public static void RegisterMobDestroyEvent(uint mobID, Action<uint, uint, bool> callback)
        {
            if (!Instance._mobDestroyCallbacks.ContainsKey(mobID))
            {
                // Seeded per ID as in the other registries. Entries are not removed when handlers
                // deregister, so each distinct mob ID ever registered keeps a dictionary entry.
                Instance._mobDestroyCallbacks.Add(mobID, (id, trigger, isboss) => { });
            }
            Instance._mobDestroyCallbacks[mobID] += callback;
        }

        /// <summary>
        /// 取消注册怪物死亡事件
        /// </summary>
        /// <param name="mobID"></param>
        /// <param name="callback"></param>
        public static void DeregisterMobDestroyEvent(uint mobID, Action<uint, uint, bool> callback)
        {
            if (Instance._mobDestroyCallbacks.ContainsKey(mobID))
            {
                Instance._mobDestroyCallbacks[mobID] -= callback;
            }
        }

        /// <summary>
        /// 触发怪物死亡事件
        /// </summary>
        /// <param name="mobID"></param>
        /// <param name="attacker"></param>
        public static void InvokeMobDestroyEvent(uint mobID, uint attacker, bool isBoss)
        {
            // Per-mob destroy handlers run first, then the boss destroy list. With isBoss true and
            // no per-mob registration, only the boss destroy handlers run. This path does not
            // touch the all-mob death list or the death registries.
            Action<uint, uint, bool> e;
            if (Instance._mobDestroyCallbacks.TryGetValue(mobID, out e))
            { 
                e(mobID, attacker, isBoss);
            }
            // The boss destroy list is raised only from here, since its invoke method is private.
            if (isBoss)
            {
                InvokeBossDestroyEvent(mobID, attacker);
            }
        }

        #endregion 怪物死亡事件

        #region Boss死亡事件

        /// <summary>
        /// Boss destroy handlers get the mob ID and the attacker ID. The seeded lambda keeps the
        /// field non-null, because no caller holds it to remove it, so the invoke needs no null
        /// check.
        /// </summary>
        private Action<uint, uint> _BossDestroyCallbacks = (tower, killer) => { };

        public static void RegisterBossDestroyEvent(Action<uint, uint> callback)
        {
            Instance._BossDestroyCallbacks += callback;
        }

        public static void DeregisterBossDestroyEvent(Action<uint, uint> callback)
        {
            Instance._BossDestroyCallbacks -= callback;
        }

        private static void InvokeBossDestroyEvent(uint mobID, uint attacker)
        {
            Instance._BossDestroyCallbacks(mobID, attacker);
        }

        #endregion Boss死亡

        #region 怪物死亡事件
        /// <summary>
        /// All-mob death handlers are raised for every mob passed to InvokeMobDeathEvent, whatever
        /// its ID.
        /// </summary>
        private Action<uint, uint, bool> _allMobDeathCallbacks = (mobID, attacker, isboss) => { };

        /// <summary>
        /// 注册怪物死亡事件,所有怪物死亡都会触发
        /// </summary>
        /// <param name="callback"></param>
        public static void RegisterAllMobDeathEvent(Action<uint, uint, bool> callback)
        {
            Instance._allMobDeathCallbacks += callback;
        }

        /// <summary>
        /// 取消注册怪物死亡事件
        /// </summary>
        /// <param name="callback"></param>
        public static void DeregisterAllMobDeathEvent(Action<uint, uint, bool> callback)
        {
            Instance._allMobDeathCallbacks -= callback;
        }

        /// <summary>
        /// Private, so this is reached only through InvokeMobDeathEvent.
        /// </summary>
        private static void InvokeAllMobDeathEvent(uint mobID, uint attacker, bool isBoss)
        {
            Instance._allMobDeathCallbacks(mobID, attacker, isBoss);
        }


        /// <summary>
        /// Death callbacks keyed by mob ID, separate from the destroy registry: a handler
        /// registered in one is not called by the other's invoke.
        /// </summary>
        private Dictionary<uint, Action<uint, uint, bool>> _mobDeathCallbacks = new Dictionary<uint, Action<uint, uint, bool>>();

        /// <summary>
        /// 注册怪物死亡事件，在怪物执行死亡动作之前触发
        /// </summary>
        /// <param name="mobID"></param>
        /// <param name="callback"></param>
        public static void RegisterMobDeathEvent(uint mobID, Action<uint, uint, bool> callback)
        {
            if (!Instance._mobDeathCallbacks.ContainsKey(mobID))
            {
                Instance._mobDeathCallbacks.Add(mobID, (id, attacker, isboss) => { });
            }
            Instance._mobDeathCallbacks[mobID] += callback;
        }

        /// <summary>
        /// 取消注册怪物死亡事件
        /// </summary>
        /// <param name="mobID"></param>
        /// <param name="callback"></param>
        public static void DeregisterMobDeathEvent(uint mobID, Action<uint, uint, bool> callback)
        {
            if (Instance._mobDeathCallbacks.ContainsKey(mobID))
            {
                Instance._mobDeathCallbacks[mobID] -= callback;
            }
        }

        /// <summary>
        /// 触发怪物死亡事件
        /// </summary>
        /// <param name="mobID"></param>
        /// <param name="attacker"></param>
        public static void InvokeMobDeathEvent(uint mobID, uint attacker, bool isBoss)
        {
            // Order matters here: all-mob handlers run first, per-mob handlers next and boss death
            // handlers last. For a boss with ID 7 killed by attacker 3, each list receives 7 and 3
            // in that order. An exception in an earlier list stops the later ones.
            InvokeAllMobDeathEvent(mobID, attacker, isBoss);
            Action<uint, uint, bool> e;
            if (Instance._mobDeathCallbacks.TryGetValue(mobID, out e))
            {
                e(mobID, attacker, isBoss);
            }
            // The boss death list fires only through here, so a caller must pass isBoss as true
            // for a boss's handlers to hear its death.
            if (isBoss)
            {
                InvokeBossDeathEvent(mobID, attacker);
            }
        }

        #endregion 怪物死亡事件

        #region Boss死亡事件回调

        /// <summary>
        /// Boss death handlers get the mob ID first and the attacker ID second, even though the
        /// seed lambda names them tower and killer.
        /// </summary>
        private Action<uint, uint> _BossDeathCallbacks = (tower, killer) => { };

        /// <summary>
        /// 注册boss死亡事件，boss死亡后触发
        /// </summary>
        /// <param name="callback">返回boss Id 和 击杀者Id</param>
        public static void RegisterBossDeathEvent(Action<uint, uint> callback)
        {
            Instance._BossDeathCallbacks += callback;
        }

        /// <summary>
        /// 取消注册boss死亡事件
        /// </summary> 
        public static void DeregisterBossDeathEvent(Action<uint, uint> callback)
        {
            Instance._BossDeathCallbacks -= callback;
        }

        private static void InvokeBossDeathEvent(uint mobID, uint attacker)
        {
            Instance._BossDeathCallbacks(mobID, attacker);
        }

        #endregion Boss死亡

        #region 属性变化

        /// <summary>
        /// Callbacks keyed by attribute type rather than by entity, so a handler hears changes from
        /// every source of that type; the source ID arrives as the first argument.
        /// </summary>
        private Dictionary<AttributeCompareCondition.AttributeType, Action<uint, AttributeCompareCondition.AttributeType, float>> _attrChangedCallbacks =
            new Dictionary<AttributeCompareCondition.AttributeType, Action<uint, AttributeCompareCondition.AttributeType, float>>();

        /// <summary>
        /// 注册属性变化的回调
        /// </summary>
        /// <param name="attrType"></param>
        /// <param name="callback"></param>
        public static void RegisterAttributeChangedEvent(AttributeCompareCondition.AttributeType attrType, Action<uint, AttributeCompareCondition.AttributeType, float> callback)
        {
            if (!Instance._attrChangedCallbacks.ContainsKey(attrType))
            {
                // The seed keeps the entry callable after every real handler has been removed.
                Instance._attrChangedCallbacks.Add(attrType, (source, type, propotion) => { });
            } 
            Instance._attrChangedCallbacks[attrType] += callback;
        }

        /// <summary>
        /// 取消注册属性变化事件的回调
        /// </summary>
        /// <param name="attrType"></param>
        /// <param name="callback"></param>
        public static void DeregisterAttributeChangedEvent(AttributeCompareCondition.AttributeType attrType, Action<uint, AttributeCompareCondition.AttributeType, float> callback)
        {
            if (Instance._attrChangedCallbacks.ContainsKey(attrType))
            {
                Instance._attrChangedCallbacks[attrType] -= callback;
            }
        }

        /// <summary>
        /// 触发属性变化事件
        /// </summary>
        /// <param name="source"></param>
        /// <param name="attrType"></param>
        /// <param name="propotion"></param>
        public static void InvokeAttributeChangedEvent(uint source, AttributeCompareCondition.AttributeType attrType, float propotion)
        {
            Action<uint, AttributeCompareCondition.AttributeType, float> e;
            // The float value is forwarded unchanged, and types with no registration are skipped.
            if (Instance._attrChangedCallbacks.TryGetValue(attrType, out e))
            {
                e(source, attrType, propotion);
            }
        }

        #endregion 属性变化

        #region 等级变化

        /// <summary>
        /// Level handlers receive the source ID and the level value. There is no per-source filter,
        /// so every handler sees every change.
        /// </summary>
        private Action<uint, int> _levelChangedCallbacks = (source, level) => { };

        /// <summary>
        /// 注册等级变化的回调
        /// </summary>
        /// <param name="callback"></param>
        public static void RegisterLevelChangedEvent(Action<uint, int> callback)
        {
            Instance._levelChangedCallbacks += callback;
        }

        /// <summary>
        /// 取消注册等级变化的回调
        /// </summary>
        /// <param name="callback"></param>
        public static void DeregisterLevelChangedEvent(Action<uint, int> callback)
        {
            Instance._levelChangedCallbacks -= callback;
        }

        /// <summary>
        /// 等级变化的回调触发
        /// </summary>
        /// <param name="source"></param>
        /// <param name="level"></param>
        public static void InvokeLevelChangedEvent(uint source, int level)
        {
            // Calls the seed and every registered level handler, with no key lookup.
            Instance._levelChangedCallbacks(source, level);
        }

        #endregion 等级变化

        #region 对话结束回调

        /// <summary>
        /// Conversation end carries no arguments, so handlers cannot tell from this call which
        /// conversation finished.
        /// </summary>
        private Action _conversationEndCallbacks = () => {};

        /// <summary>
        /// 注册对话结束回调
        /// </summary>
        /// <param name="callback"></param>
        public static void RegisterConversationEndEvent(Action callback)
        {
            Instance._conversationEndCallbacks += callback;
        }

        /// <summary>
        /// 取消注册对话结束回调
        /// </summary>
        /// <param name="callback"></param> 
        public static void DeregisterConversationEndEvent(Action callback)
        {
            Instance._conversationEndCallbacks -= callback;
        }

        /// <summary>
        /// 对话结束后发送对话结束事件
        /// </summary>
        public static void InvokeConversationEndEvent()
        {
            Instance._conversationEndCallbacks();
        }

        #endregion 对话结束回调

        #region 技能使用回调

        /// <summary>
        /// 技能使用回调
        /// </summary>
        private Action<uint, AttackType> _skillUsedCallbacks = (source, attackType) => { };

        /// <summary>
        /// 注册技能使用回调
        /// </summary>
        /// <param name="callback"></param>
        public static void RegisterSkillUsedEvent(Action<uint, AttackType> callback)
        {
            // Skill handlers are not keyed; each one receives the source ID and the AttackType for
            // every use.
            Instance._skillUsedCallbacks += callback;
        }

        /// <summary>
        /// 取消注册技能使用回调
        /// </summary>
        public static void DeregisterSkillUsedEvent(Action<uint, AttackType> callback)
        {
            Instance._skillUsedCallbacks -= callback;
        }

        /// <summary>
        /// 技能使用后发送技能使用事件
        /// </summary>
        public static void InvokeSkillUsedEvent(uint id, AttackType attackType)
        {
            // Runs all skill handlers in registration order; an exception stops the remaining
            // ones.
            Instance._skillUsedCallbacks(id, attackType);
        }

        #endregion 技能使用回调

        #region EventFlag变化回调

        /// <summary>
        /// Flag callbacks keyed by ID; handlers are given only the bool array, not the ID.
        /// </summary>
        private Dictionary<uint, Action<bool[]>> _eventFlagChangedCallbacks = new Dictionary<uint, Action<bool[]>>();

        /// <summary>
        /// 注册事件状态发生变化的回调
        /// </summary>
        /// <param name="id"></param>
        /// <param name="callback"></param>
        public static void RegisterEventFlagChangedEvent(uint id, Action<bool[]> callback)
        {
            if (!Instance._eventFlagChangedCallbacks.ContainsKey(id))
            {
                Instance._eventFlagChangedCallbacks.Add(id, (flag) => { });
            }
            Instance._eventFlagChangedCallbacks[id] += callback;
        }

        /// <summary>
        /// 取消注册事件状态变化的回调
        /// </summary>
        /// <param name="id"></param>
        /// <param name="callback"></param>
        public static void DeregisterEventFlagChangedEvent(uint id, Action<bool[]> callback)
        {
            if (Instance._eventFlagChangedCallbacks.ContainsKey(id))
            {
                Instance._eventFlagChangedCallbacks[id] -= callback;
            }
        }

        /// <summary>
        /// 事件状态发生变化时候发送
        /// </summary>
        /// <param name="id"></param>
        /// <param name="values"></param>
        public static void InvokeEventFlagChangedEvent(uint id, bool[] values)
        {
            Action<bool[]> callback;
            if (Instance._eventFlagChangedCallbacks.TryGetValue(id, out callback))
            {
                // The same array instance goes to every handler, so a change one handler makes to
                // it is seen by the next handler and by the caller.
                callback(values);
            }
        }

        #endregion EventFlag变化回调

        #region 开启UI事件

        /// <summary>
        /// UI-open callbacks keyed by an int id; the id is passed back to each handler.
        /// </summary>
        private Dictionary<int, Action<int>> _openUICallbacks = new Dictionary<int, Action<int>>();

        /// <summary>
        /// 监听打开对应id的UI的指令
        /// </summary>
        /// <param name="id"></param>
        /// <param name="callback"></param>
        public static void RegisterOpenUIEvent(int id, Action<int> callback)
        {
            if (!Instance._openUICallbacks.ContainsKey(id))
            {
                Instance._openUICallbacks.Add(id, (iid) => {});
            }
            Instance._openUICallbacks[id] += callback;
        }

        /// <summary>
        /// 取消监听打开UI的指令
        /// </summary>
        /// <param name="id"></param>
        /// <param name="callback"></param>
        public static void DeregisterOpenUIEvent(int id, Action<int> callback)
        {
            if (Instance._openUICallbacks.ContainsKey(id))
            {
                Instance._openUICallbacks[id] -= callback;
            }
        }

        /// <summary>
        /// 打开UI指令的发送
        /// </summary>
        /// <param name="id"></param>
        public static void InvokeOpenUIEvent(int id)
        {
            Action<int> callback;
            // An id with no registration opens nothing and raises no error.
            if (Instance._openUICallbacks.TryGetValue(id, out callback))
            {
                callback(id);
            }
        }

        #endregion 开启UI事件

        #region 玩家死亡回调

        /// <summary>
        /// 玩家死亡回调
        /// </summary>
        private Dictionary<uint, Action<uint>> _playerDeadCallbacks = new Dictionary<uint, Action<uint>>();

        /// <summary>
        /// 监听玩家死亡
        /// </summary>
        /// <param name="id"></param>
        /// <param name="callback"></param>
        public static void RegistePlayerDeadEvent(uint id, Action<uint> callback)
        {
            // Player death callbacks keyed by player ID; only handlers registered for that exact
            // ID run when it is raised.
            if (!Instance._playerDeadCallbacks.ContainsKey(id))
            {
                Instance._playerDeadCallbacks.Add(id, (iid) => { });
            }
            Instance._playerDeadCallbacks[id] += callback;
        }

        /// <summary>
        /// 取消监听玩家死亡
        /// </summary>
        /// <param name="id"></param>
        /// <param name="callback"></param>
        public static void DeregisterPlayerDeadEvent(uint id, Action<uint> callback)
        {
            if (Instance._playerDeadCallbacks.ContainsKey(id))
            {
                Instance._playerDeadCallbacks[id] -= callback;
            }
        }

        /// <summary>
        /// 玩家死亡时触发
        /// </summary>
        /// <param name="id"></param>
        public static void InvokePlayerDeadEvent(uint id)
        {
            Action<uint> callback;
            // IDs with no registration are ignored; otherwise the ID is passed back to each
            // handler.
            if (Instance._playerDeadCallbacks.TryGetValue(id, out callback))
            {
                callback(id);
            }
        }

        #endregion 玩家死亡回调

        #region Item的Buff使用回调

        /// <summary>
        /// Item的Buff使用回调
        /// </summary>
        private Action<int> _itemBuffUsedCallbacks = (buffID) => { };

        /// <summary>
        /// 注册Item的Buff使用回调
        /// </summary>
        /// <param name="callback"></param>
        public static void RegisterItemBuffUsedEvent(Action<int> callback)
        {
            // Item buff handlers receive only the buff ID, with no source or target.
            Instance._itemBuffUsedCallbacks += callback;
        }

        /// <summary>
        /// 取消注册Item的Buff使用回调
        /// </summary>
        public static void DeregisterItemBuffUsedEvent(Action<int> callback)
        {
            Instance._itemBuffUsedCallbacks -= callback;
        }

        /// <summary>
        /// Item的Buff使用后发送Buff使用事件
        /// </summary>
        public static void InvokeItemBuffUsedEvent(int buffID)
        {
            // Calls every buff handler; the list is not keyed, so there is no filtering by buff
            // ID.
            Instance._itemBuffUsedCallbacks(buffID);
        }
        #endregion Item的Buff使用回调

        #region 角色装备变化回调

        /// <summary>
        /// 角色装备变化的回调
        /// </summary>
        private Action<ulong> charEquipChangedCallbacks = (charID) => { };

        /// <summary>
        /// 注册玩家角色装备变化的回调
        /// </summary>
        /// <param name="callback"></param>
        public static void RegisterCharEquipChangedEvent(Action<ulong> callback)
        {
            // Equipment handlers take a ulong character ID, unlike the uint and int IDs used by
            // the other events.
            Instance.charEquipChangedCallbacks += callback;
        }

        /// <summary>
        /// 取消注册玩家角色装备变化的回调
        /// </summary>
        public static void DeregisterCharEquipChangedEvent(Action<ulong> callback)
        {
            Instance.charEquipChangedCallbacks -= callback;
        }

        /// <summary>
        /// 角色装备变化后发送角色装备变化事件
        /// </summary>
        public static void InvokeCharEquipChangedEvent(ulong charID)
        {
            // Calls every equipment handler; nothing is filtered by character ID, so handlers must
            // check the ID themselves.
            Instance.charEquipChangedCallbacks(charID);
        }
        #endregion
    }
}
