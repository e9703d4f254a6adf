using System;
using System.Collections.Generic;
using System.Xml;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// Entry point of the event system: loads each owner's level events, keeps them by owner and
    /// name, and runs the per-frame callbacks of the running actions.
    /// </summary>
    public static class EventSystem
    {
        private static IEventSystemUtility _utility = new EventSystemUtility();

        /// <summary>
        /// Per-frame callbacks, seeded with a no-op so the delegate is never null.
        /// </summary>
        private static Action<float> _updateCallbacks = (delta) => { };

        /// <summary>
        /// Loaded level events, by owner and then by event name.
        /// </summary>
        private static Dictionary<uint, Dictionary<string, LevelEvent>> _events = new Dictionary<uint, Dictionary<string, LevelEvent>>();

        /// <summary>
        /// The client or the server sets its own utility; by default a plain EventSystemUtility.
        /// </summary>
        public static IEventSystemUtility Utility
        {
            get { return _utility; }
            set { _utility = value; }
        }

        public static BaseEvent LoadChildFromXml(XmlNode xml, BaseEvent ownEvent)
        {
            return Utility.LoadChildFromXml(xml, ownEvent);
        }

        /// <summary>
        /// Loads one LevelEvent for each child of the node, keeps it under the owner and its name,
        /// and starts it. A name the owner already has is logged and the first event kept.
        /// </summary>
        public static void LoadEvents(uint owner, XmlNode xml)
        {
            Dictionary<string, LevelEvent> ownerEvents;
            if (!_events.TryGetValue(owner, out ownerEvents))
            {
                ownerEvents = new Dictionary<string, LevelEvent>();
                _events.Add(owner, ownerEvents);
            }
            for (int i = 0; i < xml.ChildNodes.Count; i++)
            {
                LevelEvent levelEvent = new LevelEvent(owner, null);
                levelEvent.FromXml(xml.ChildNodes[i]);
                if (ownerEvents.ContainsKey(levelEvent.Name))
                {
                    CommonLogger.Error("[EventSystem.LoadEvents] Owner " + owner + " has event " + levelEvent.Name + " already.");
                    continue;
                }
                ownerEvents.Add(levelEvent.Name, levelEvent);
                levelEvent.Start();
            }
        }

        /// <summary>
        /// Resets the owner's loaded event of that name, which starts it again.
        /// </summary>
        public static void ResetEvent(uint owner, string eventName)
        {
            Dictionary<string, LevelEvent> ownerEvents;
            LevelEvent levelEvent;
            if (_events.TryGetValue(owner, out ownerEvents) && ownerEvents.TryGetValue(eventName, out levelEvent))
            {
                levelEvent.Reset();
            }
            else
            {
                CommonLogger.Error("[EventSystem.ResetEvent] Owner " + owner + " has no event " + eventName + ".");
            }
        }

        public static void AddUpdateCallbacks(Action<float> callback)
        {
            _updateCallbacks += callback;
        }

        public static void RemoveUpdateCallbacks(Action<float> callback)
        {
            _updateCallbacks -= callback;
        }

        /// <summary>
        /// The host calls this every frame with the frame's delta. The callbacks run as they were
        /// when the call began, so a callback may remove itself (or add another) while it runs.
        /// </summary>
        public static void Update(float deltaTime)
        {
            Action<float> callbacks = _updateCallbacks;
            callbacks(deltaTime);
        }
    }
}
