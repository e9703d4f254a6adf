/*
 * Leaf condition that counts deaths of any listed mob while enabled and becomes satisfied once the
 * count reaches the configured total. It registers one listener per mob ID and can count only
 * kills by the owner. Reset clears the running count.
 */
using System;
using System.Xml;
namespace Zenlebex.Sqs.Common
{
    public class MobDeathCondition:BaseCondition
    {
        private uint[] _mobIDs;
        private int _count;
        private bool _selfKill;
        private int _processingCount;
        public MobDeathCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {

        }

        public override BaseEvent FromXml(XmlNode xml)
        {
            _children = null;
            if (xml.Attributes["MobIds"] != null)
            {
                // IDs are split on commas and spaces with empty pieces dropped, so "101, 205"
                // gives 101 and 205. A piece that is not an unsigned integer makes Parse throw.
                string[] mobIds = xml.Attributes["MobIds"].Value.Split(", ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                _mobIDs = new uint[mobIds.Length];
                for (int i = 0; i < _mobIDs.Length; i++)
                {
                    _mobIDs[i] = uint.Parse(mobIds[i]);
                }               
            }
            // Without a Count attribute the target stays 0, so the first matching death satisfies
            // the condition.
            if (xml.Attributes["Count"] != null)
            {
                _count = int.Parse(xml.Attributes["Count"].Value);
            }
            if (xml.Attributes["SelfKill"] != null)
            {
                _selfKill = bool.Parse(xml.Attributes["SelfKill"].Value);
            }
            return this;
        }

        public override void Reset()
        {
            _processingCount = 0;
            base.Reset();
        }

        private void OnMobDeath(uint mobId, uint attacker, bool isBoss)
        {
            // With SelfKill set, only deaths whose attacker equals the owner are counted.
            if (_selfKill)
            {
                if (_owner != attacker)
                {
                    return;
                }
            }
            bool isValueMob = false;
            for (int i = 0; i < _mobIDs.Length; i++)
            {
                if (_mobIDs[i] == mobId)
                {
                    isValueMob = true;
                    break;
                }
            }
            if (!isValueMob)
            {
                return;
            }
            _processingCount++;
            // Example: Count 3 needs three matching deaths since the last Reset, in any mix of the
            // listed IDs.
            if (_processingCount >= _count)
            {
                IsSatisfied = true;
            }
        }

        protected override void OnEnable()
        {
            for (int i = 0; i < _mobIDs.Length; i++)
			{
			    EventCenter.RegisterMobDeathEvent(_mobIDs[i],OnMobDeath);
			}
        }
        protected override void OnDisable()
        {
            for (int i = 0; i < _mobIDs.Length; i++)
            {
                EventCenter.DeregisterMobDeathEvent(_mobIDs[i],OnMobDeath);
            }
        }
    }
}
