namespace Zenlebex.Sqs.Common.AI
{
    /// <summary>
    /// What a step of a behavior tree, or the whole tree, answers when it runs.
    /// </summary>
    public enum BehaviorResult
    {
        Success,
        Failure,
        Running,
    }
}
