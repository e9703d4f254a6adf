namespace Zenlebex.Sqs.Common.Class
{
    /// <summary>
    /// A player's own character, as the event system and the character manager look it up.
    /// </summary>
    public class Player : Character
    {
    }
}
