namespace Zenlebex.Sqs.Common.Class
{
    /// <summary>
    /// Marks what can act in the scene. No member is called through it.
    /// </summary>
    public interface IBehavioral
    {
    }
}
