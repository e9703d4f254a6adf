/*
 * Leaf condition that compares the owner's attribute ratio, here HP divided by MaxHP, against a
 * configured proportion using a ComparisonOperator. The first CheckSatisfied call after a reset
 * reads the player directly and caches the result. After that, the flag changes only through
 * attribute-change notifications, which arrive while the condition is enabled. Reset re-enables
 * the condition and recomputes the flag, so it is live again without a parent having to enable it.
 */
using System.Xml;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Common
{
    public class AttributeCompareCondition : BaseCondition
    {
        public enum AttributeType
        {
            HP,
        }        
        private AttributeType _attrType;
        private float _propotion;
        private ComparisonOperator _operator;
        private bool _isInit = false;

        public AttributeCompareCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {
        }

        /// <summary>
        /// Each attribute must be present, because a missing one makes the Value access throw, and
        /// Enum.Parse throws on a name outside the enum. DisableWhenFinish false keeps the listener
        /// registered after satisfaction, so the flag can fall back to false.
        /// </summary>
        public override BaseEvent FromXml(XmlNode xml)
        {
            _children = null;
            _attrType = (AttributeType)System.Enum.Parse(typeof(AttributeType), xml.Attributes["AttributeType"].Value);
            _propotion = float.Parse(xml.Attributes["Proportion"].Value);
            _operator = (ComparisonOperator)System.Enum.Parse(typeof(ComparisonOperator), xml.Attributes["Operator"].Value);
            _disableWhenFinish = bool.Parse(xml.Attributes["DisableWhenFinish"].Value);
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
            // Clearing _isInit first makes the CheckSatisfied call below read the player again
            // instead of returning the cached flag.
            _isInit = false;
            base.Reset();
            IsEnable = true;
            CheckSatisfied();
        }

        /// <summary>
        /// Notifications for other owners or other attribute types are ignored, and the supplied
        /// ratio is compared directly without reading the player.
        /// </summary>
        private void OnAttributeChanged(uint source, AttributeType type, float propotion)
        {
            if (source != _owner)
                return;
            if (type != _attrType)
                return;
            IsSatisfied = Compare(propotion);
        }
        private bool CheckAttributeSatisfied()
        {
            Player player = EventSystem.Utility.GetPlayer(_owner);
            if (player != null)
            {
                switch (_attrType)
                {
                    case AttributeType.HP:
                        // Example: HP 30 of MaxHP 120 gives 0.25. With Operator LesserOrEqual and
                        // Proportion 0.3, the result is true.
                        return Compare((float)player.HP / player.MaxHP);
                    default:
                        break;
                }
            }
            // Also reached when no player is found for the owner, which leaves the condition
            // unsatisfied.
            return false;
        }

        private bool Compare(float propotion)
        {
            switch (_operator)
            {
                case ComparisonOperator.Greater:
                    if (propotion > _propotion)
                    {
                        return true;
                    }
                    break;
                case ComparisonOperator.GreaterOrEqual:
                    if (propotion >= _propotion)
                    {
                        return true;
                    }
                    break;
                case ComparisonOperator.Equal:
                    if (propotion == _propotion)
                    {
                        return true;
                    }
                    break;
                case ComparisonOperator.LesserOrEqual:
                    if (propotion <= _propotion)
                    {
                        return true;
                    }
                    break;
                case ComparisonOperator.Lesser:
                    if (propotion < _propotion)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        protected override void OnEnable()
        {
            EventCenter.RegisterAttributeChangedEvent(_attrType, OnAttributeChanged);
        }
        protected override void OnDisable()
        {
            EventCenter.DeregisterAttributeChangedEvent(_attrType, OnAttributeChanged);
        }
    }
}
