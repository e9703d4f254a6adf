/*
 * Leaf condition satisfied when the owner uses a skill of the configured attack type. While
 * enabled, it listens to skill-use notices for all characters and filters them by owner ID. A
 * different attack type leaves the flag unchanged rather than clearing it.
 */
using System;
using System.Xml;
using Zenlebex.Sqs.Common.Class;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Common
{
    public class UseSkillCondition : BaseCondition
    {
        private Character.AttackType _attackType;
        public UseSkillCondition(BaseEvent ownEvent)
            : base(ownEvent)
        {
        }

        public override BaseEvent FromXml(XmlNode xml)
        {
            _children = null;
            // An AttackType name not in the enum makes Enum.Parse throw.
            _attackType = (Character.AttackType)System.Enum.Parse(typeof(Character.AttackType), xml.Attributes["AttackType"].Value);
            return this;
        }

        private void OnSkillUsed(uint id, Character.AttackType attackType)
        {
            if (id != _owner)
                return;
            if (attackType == _attackType)
            {
                IsSatisfied = true;
            }
        }

        protected override void OnEnable()
        {
            EventCenter.RegisterSkillUsedEvent(OnSkillUsed);
        }
        protected override void OnDisable()
        {
            EventCenter.DeregisterSkillUsedEvent(OnSkillUsed);
        }
    }
}
