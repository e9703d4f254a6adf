using Zenlebex.Sqs.Common.AttributeDatas;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Common.AI
{
    /// <summary>
    /// Builds a skill's tree: ask the character CheckSkillDistance, then CheckUseSkill, and when
    /// both answer Success use the skill (start its cooldown and raise the skill used event).
    /// </summary>
    public static class SkillBehaviorData
    {
        /// <summary>
        /// Returns null when the skill has no SkillAttributeData.
        /// </summary>
        public static BehaviorTree CreateSkillBehavior(Character character, int skillID)
        {
            if (SkillAttributeData.GetSkillAttribute(skillID) == null)
                return null;
            return new BehaviorTree(new BehaviorTreeStatus(character, skillID),
                new AskCharacterAction(Character.BehaviourTreeMsgType.CheckSkillDistance),
                new AskCharacterAction(Character.BehaviourTreeMsgType.CheckUseSkill),
                new UseSkillAction());
        }

        /// <summary>
        /// Answers what the character's OnBehaviourTreeMessage answers, or Failure when no handler
        /// is set.
        /// </summary>
        private class AskCharacterAction : Action
        {
            private Character.BehaviourTreeMsgType _messageType;

            public AskCharacterAction(Character.BehaviourTreeMsgType messageType)
            {
                _messageType = messageType;
            }

            public override BehaviorResult Run(BehaviorTreeStatus status)
            {
                Character character = status.Character;
                if (character.OnBehaviourTreeMessage == null)
                    return BehaviorResult.Failure;
                return character.OnBehaviourTreeMessage(_messageType, status, this);
            }
        }

        private class UseSkillAction : Action
        {
            public override BehaviorResult Run(BehaviorTreeStatus status)
            {
                Character character = status.Character;
                character.SetSkillCDTime(status.SkillID);
                // The event names the first slot that holds the skill; none is raised when no slot
                // holds it.
                for (Character.AttackType attackType = Character.AttackType.SkillAttack0; attackType <= Character.AttackType.SkillAttack4; attackType++)
                {
                    if (character.GetSkillID(attackType) == status.SkillID)
                    {
                        EventCenter.InvokeSkillUsedEvent(character.ID, attackType);
                        break;
                    }
                }
                return BehaviorResult.Success;
            }
        }
    }
}
