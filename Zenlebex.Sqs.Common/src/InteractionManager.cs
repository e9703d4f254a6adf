using System;
using System.Collections.Generic;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// Joins the scene to the event system: scene triggers raise their events here, and the scene
    /// objects registered by name receive the actions the events send them.
    /// </summary>
    public static class InteractionManager
    {
        public enum TriggerEvent
        {
            Enter,
            Stay,
            Exit,
        }

        public enum InteractiveAction
        {
            PlayMotion,
            ChangeTransform,
            Destroy,
        }

        /// <summary>
        /// Raised with the trigger's name, the event and its time (for Stay, how long the visit has
        /// lasted).
        /// </summary>
        public static event Action<string, TriggerEvent, float> TriggerEventRaised;

        /// <summary>
        /// Scene objects by name; each receives the action and its parameters.
        /// </summary>
        private static Dictionary<string, Action<InteractiveAction, object[]>> _interactiveObjects =
            new Dictionary<string, Action<InteractiveAction, object[]>>();

        /// <summary>
        /// Called by a scene trigger.
        /// </summary>
        public static void RaiseTriggerEvent(string name, TriggerEvent triggerEvent, float time)
        {
            if (TriggerEventRaised != null)
            {
                TriggerEventRaised(name, triggerEvent, time);
            }
        }

        /// <summary>
        /// A later registration under the same name replaces the earlier one.
        /// </summary>
        public static void RegisterInteractiveObject(string name, Action<InteractiveAction, object[]> onAction)
        {
            _interactiveObjects[name] = onAction;
        }

        public static void DeregisterInteractiveObject(string name)
        {
            _interactiveObjects.Remove(name);
        }

        public static void ActInteractiveObject(string name, InteractiveAction action, object[] param)
        {
            Action<InteractiveAction, object[]> onAction;
            if (_interactiveObjects.TryGetValue(name, out onAction))
            {
                onAction(action, param);
            }
            else
            {
                CommonLogger.Error("[InteractionManager.ActInteractiveObject] No interactive object named " + name + ".");
            }
        }
    }
}
