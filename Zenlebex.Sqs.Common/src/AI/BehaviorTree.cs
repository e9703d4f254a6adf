using System.Collections.Generic;

namespace Zenlebex.Sqs.Common.AI
{
    /// <summary>
    /// A sequence of steps run in order. A step answering Running is resumed on the next Update; a
    /// step answering Failure ends the run, and the next Update starts again from the first step.
    /// </summary>
    public class BehaviorTree
    {
        private BehaviorTreeStatus _status;
        private List<Action> _actions;

        public BehaviorTree(BehaviorTreeStatus status, params Action[] actions)
        {
            _status = status;
            _actions = new List<Action>(actions);
        }

        /// <summary>
        /// Runs from the current step until a step answers Running or Failure, or every step has
        /// answered Success, and returns that answer.
        /// </summary>
        public BehaviorResult Update()
        {
            while (_status.CurrentStep < _actions.Count)
            {
                BehaviorResult result = _actions[_status.CurrentStep].Run(_status);
                if (result == BehaviorResult.Running)
                    return result;
                if (result == BehaviorResult.Failure)
                {
                    _status.CurrentStep = 0;
                    return result;
                }
                _status.CurrentStep++;
            }
            _status.CurrentStep = 0;
            return BehaviorResult.Success;
        }
    }
}
