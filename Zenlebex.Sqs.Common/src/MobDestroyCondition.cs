/*
 * Leaf condition that counts destruction events of listed mobs and becomes satisfied once the
 * running total reaches Count. It registers one listener per listed ID while enabled and can count
 * only kills by the owner. Reset clears the total.
 */
using System;
using System.Xml;
using System.Linq;

namespace Zenlebex.Sqs.Common
{
    public class MobDestroyCondition : BaseCondition
    {
        private uint[] _mobIDs;
        private int _count;
        private bool _selfKill;
        private int _processingCount;
        public MobDestroyCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {

        }

        public override BaseEvent FromXml(XmlNode xml)
        {
            _children = null;
            if (xml.Attributes["MobIds"] != null)
            {
                // A value such as "7,8 9" yields IDs 7, 8 and 9, since commas and spaces both
                // separate entries.
                string[] mobIds = xml.Attributes["MobIds"].Value.Split(", ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                _mobIDs = new uint[mobIds.Length];
                for (int i = 0; i < _mobIDs.Length; i++)
                {
                    _mobIDs[i] = uint.Parse(mobIds[i]);
                }
            }
            // Count defaults to 0 when absent, which makes the first matching destruction enough.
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

        private void OnMobDestroyed(uint mobId, uint attacker, bool isBoss)
        {
            if (_selfKill)
            {
                if (_owner != attacker)
                {
                    return;
                }
            }
            // Events for mobs outside the list do not advance the total.
            if (!_mobIDs.Contains(mobId))
            {
                return;
            }
            _processingCount++;
            // The test is "at least", so with Count 2 the second matching destruction satisfies
            // the condition.
            if (_processingCount >= _count)
            {
                IsSatisfied = true;
            }
        }

        protected override void OnEnable()
        {
            for (int i = 0; i < _mobIDs.Length; i++)
            {
                EventCenter.RegisterMobDestroyEvent(_mobIDs[i],OnMobDestroyed);
            }
        }
        protected override void OnDisable()
        {
            for (int i = 0; i < _mobIDs.Length; i++)
            {
                EventCenter.DeregisterMobDestroyEvent(_mobIDs[i], OnMobDestroyed);
            }
        }
    }
}
