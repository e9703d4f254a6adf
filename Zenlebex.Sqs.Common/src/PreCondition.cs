/*
 * Leaf condition satisfied when every listed event flag of the owner is set. The first
 * CheckSatisfied after a reset asks for the flags and caches the answer. While enabled,
 * flag-change notifications for the owner trigger a fresh query. Reset re-enables the listener and
 * recomputes the flag.
 */
using System;
using System.Xml;
using Zenlebex.Sqs.Common.Class;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common
{
    public class PreCondition : BaseCondition
    {
        private int[] _flagIDs = null;
        private bool _isInit = false;

        public PreCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {
            
        }
        public override BaseEvent FromXml(XmlNode xml)
        {
            _children = null;
            if (xml.Attributes["FlagIDs"] != null)
            {
                // "3, 7" yields flags 3 and 7. If the attribute lists no IDs, the array is empty
                // and the condition is marked satisfied at once.
                string[] flagIDs = xml.Attributes["FlagIDs"].Value.Split(", ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if(flagIDs.Length>0)
                {
                    _flagIDs = new int[flagIDs.Length];
                    for (int i = 0; i < flagIDs.Length; i++)
                    {
                        _flagIDs[i] = int.Parse(flagIDs[i]);
                    }
                }
                else
                {
                    _flagIDs = new int[0];
                    IsSatisfied = true;
                }
            }
            return this;
        }
        public override bool CheckSatisfied()
        {
            if (_isInit)
            {
                return IsSatisfied;
            }
            else
            {
                IsSatisfied = CheckAttributeSatisfied();
                _isInit = true;
                return IsSatisfied;
            }
        }
        public override void Reset()
        {
            _isInit = false;
            base.Reset();
            IsEnable = true;
            CheckSatisfied();
        }
        /// <summary>
        /// The array passed in is not used; the flags are queried again for this condition's own
        /// IDs.
        /// </summary>
        private void OnEventFlagChanged(bool[] eventFlag)
        {
            IsSatisfied = CheckAttributeSatisfied();
        }
        private bool CheckAttributeSatisfied()
        {
            bool[] eventFlag = EventSystem.Utility.GetPlayerEventFlag(_owner,_flagIDs);
            bool isSatisfied = true;
            if (eventFlag != null)
            {
                // Example: flags [true, false] stop at the second entry and give false, while an
                // empty result array gives true.
                for (int i = 0; i < eventFlag.Length; i++)
                {
                    if (!eventFlag[i])
                    {
                        isSatisfied = false;
                        break;
                    }
                }
                return isSatisfied;
            }
            else
            {
                // A null result is logged and counts as unsatisfied.
                CommonLogger.Error("[PreCondition.CheckAttributeSatisfied]Can't find player's eventFlag!");
            }
            return false;
        }
        protected override void OnEnable()
        {
            // Registration is keyed by the owner at the moment of the call, so deregistration
            // matches it only while the owner is unchanged.
            EventCenter.RegisterEventFlagChangedEvent(_owner, OnEventFlagChanged);
        }
        protected override void OnDisable()
        {
            EventCenter.DeregisterEventFlagChangedEvent(_owner, OnEventFlagChanged);
        }
    }
}
