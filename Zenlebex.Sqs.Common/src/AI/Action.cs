namespace Zenlebex.Sqs.Common.AI
{
    /// <summary>
    /// One step of a behavior tree.
    /// </summary>
    public abstract class Action
    {
        public abstract BehaviorResult Run(BehaviorTreeStatus status);
    }
}
