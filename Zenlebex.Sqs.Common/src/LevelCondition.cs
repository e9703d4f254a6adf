/*
 * Leaf condition comparing the owner's level against a configured level with a ComparisonOperator.
 * The first CheckSatisfied after a reset reads the player directly and caches the result, and
 * while enabled, level-change notifications update the flag. This class keeps the default
 * disable-on-finish, so the listener is removed as soon as the condition is satisfied. A later
 * drop in level is therefore not seen until the next Reset.
 */
using System.Xml;
using Zenlebex.Sqs.Common.Class;
using Zenlebex.Framework.Logging;
namespace Zenlebex.Sqs.Common
{
    public class LevelCondition : BaseCondition
    {
        private int _level;
        private ComparisonOperator _operator;
        private bool _isInit = false;

        public LevelCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {
        }

        public override BaseEvent FromXml(XmlNode xml)
        {
            _children = null;
            _level = int.Parse(xml.Attributes["Level"].Value);
            _operator = (ComparisonOperator)System.Enum.Parse(typeof(ComparisonOperator), xml.Attributes["Operator"].Value);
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
        /// <summary>
        /// Reset re-enables the listener before recomputing, so a condition that is still
        /// unsatisfied keeps watching level changes.
        /// </summary>
        public override void Reset()
        {
            _isInit = false;
            base.Reset();
            IsEnable = true;
            CheckSatisfied();
        }

        /// <summary>
        /// Level notifications for every source arrive here, and only the owner's are compared.
        /// </summary>
        private void OnLevelChanged(uint source, int level)
        {
            if (source != _owner)
                return;
            IsSatisfied = Compare(level);
        }
        private bool CheckAttributeSatisfied()
        {
            Player player = EventSystem.Utility.GetPlayer(_owner);
            if (player != null)
            {
                // Example: Level 10 with GreaterOrEqual is satisfied by LV 12 and not by LV 9.
                return Compare(player.LV);
            }
            else
            {
                // A missing player is logged and counts as unsatisfied.
                CommonLogger.Error("[LevelCondition.CheckAttributeSatisfied]Can't find player!");
            }
            return false;
        }

        /// <summary>
        /// An operator value outside the five cases falls through to false.
        /// </summary>
        private bool Compare(int lv)
        {
            switch (_operator)
            {
                case ComparisonOperator.Greater:
                    if (lv > _level)
                    {
                        return true;
                    }
                    break;
                case ComparisonOperator.GreaterOrEqual:
                    if (lv >= _level)
                    {
                        return true;
                    }
                    break;
                case ComparisonOperator.Equal:
                    if (lv == _level)
                    {
                        return true;
                    }
                    break;
                case ComparisonOperator.LesserOrEqual:
                    if (lv <= _level)
                    {
                        return true;
                    }
                    break;
                case ComparisonOperator.Lesser:
                    if (lv < _level)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        protected override void OnEnable()
        {
            EventCenter.RegisterLevelChangedEvent(OnLevelChanged);
        }
        protected override void OnDisable()
        {
            EventCenter.DeregisterLevelChangedEvent(OnLevelChanged);
        }
    }
}
