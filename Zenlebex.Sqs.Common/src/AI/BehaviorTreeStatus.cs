using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Common.AI
{
    /// <summary>
    /// The state of one tree's run: whose tree it is, for which skill, and the step it is at.
    /// Each step receives it and passes it on to the character it asks.
    /// </summary>
    public class BehaviorTreeStatus
    {
        private Character _character;
        public Character Character
        {
            get { return _character; }
        }

        private int _skillID;
        public int SkillID
        {
            get { return _skillID; }
        }

        private int _currentStep;
        /// <summary>
        /// Index of the step the next Update starts at; back to 0 once the tree has finished.
        /// </summary>
        public int CurrentStep
        {
            get { return _currentStep; }
            set { _currentStep = value; }
        }

        public BehaviorTreeStatus(Character character, int skillID)
        {
            _character = character;
            _skillID = skillID;
        }
    }
}
