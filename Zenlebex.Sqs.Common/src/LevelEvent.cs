using System.Collections.Generic;
using System.Xml;

namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// A named event of a level: its children are its conditions, and once all of them are
    /// satisfied it runs its actions one after another, then reports itself complete.
    /// </summary>
    public class LevelEvent : BaseEvent
    {
        private string _name;
        private BaseAction[] _actions;
        /// <summary>
        /// Flag set on the player when the event finishes; -1 when the event has none.
        /// </summary>
        private int _flagID = -1;
        /// <summary>
        /// Index of the running action; -1 before the actions start, the action count once the
        /// last has finished.
        /// </summary>
        private int _actionIndex = -1;

        public string Name
        {
            get { return _name; }
        }

        public LevelEvent(uint owner, BaseEvent ownEvent)
            : base(ownEvent)
        {
            // Set before the children are loaded, as they copy the owner when they are built.
            _owner = owner;
        }

        public override BaseEvent FromXml(XmlNode xml)
        {
            _name = xml.Attributes["Name"].Value;
            if (xml.Attributes["FlagID"] != null)
            {
                _flagID = int.Parse(xml.Attributes["FlagID"].Value);
            }
            List<BaseEvent> conditions = new List<BaseEvent>();
            List<BaseAction> actions = new List<BaseAction>();
            for (int i = 0; i < xml.ChildNodes.Count; i++)
            {
                XmlNode child = xml.ChildNodes[i];
                if (child.Name == "Actions")
                {
                    for (int j = 0; j < child.ChildNodes.Count; j++)
                    {
                        BaseAction action = EventSystem.Utility.LoadActionFromXml(child.ChildNodes[j], this);
                        if (action != null)
                            actions.Add(action);
                    }
                }
                else
                {
                    BaseEvent condition = EventSystem.LoadChildFromXml(child, this);
                    if (condition != null)
                        conditions.Add(condition);
                }
            }
            _children = conditions.ToArray();
            _actions = actions.ToArray();
            for (int i = 0; i < _actions.Length; i++)
            {
                // Each action starts the next when it finishes; the finish of an action that is
                // not the running one (one reset meanwhile) is ignored.
                int index = i;
                _actions[i].OnActionFinish += () =>
                {
                    if (_actionIndex == index)
                    {
                        RunAction(index + 1);
                    }
                };
            }
            if (_actions.Length > 0)
            {
                _actions[_actions.Length - 1].IsLast = true;
            }
            return this;
        }

        /// <summary>
        /// Enables the conditions and checks them once, so conditions already met satisfy the
        /// event at once.
        /// </summary>
        public void Start()
        {
            IsEnable = true;
            CheckSatisfied();
        }

        /// <summary>
        /// Resets the actions and the conditions, then starts the event again.
        /// </summary>
        public override void Reset()
        {
            _actionIndex = -1;
            for (int i = 0; i < _actions.Length; i++)
            {
                _actions[i].Reset();
            }
            base.Reset();
            Start();
        }

        /// <summary>
        /// The event is not finished when satisfied: it runs its actions first, once per start.
        /// </summary>
        protected override void OnSatisfied()
        {
            if (_actionIndex < 0)
            {
                RunAction(0);
            }
        }

        private void RunAction(int index)
        {
            _actionIndex = index;
            if (index < _actions.Length)
            {
                _actions[index].ProcessAction();
            }
            else
            {
                // Finishing disables the event, and with it its conditions.
                IsFinish = true;
                EventCenter.InvokeEventCompleteEvent(_name);
                if (_flagID >= 0)
                {
                    EventSystem.Utility.SetPlayerEventFlag(_flagID, true);
                }
            }
        }
    }
}
