namespace Zenlebex.Sqs.Common.Class
{
    /// <summary>
    /// One of a member's owned characters, kept by member ID and character ID.
    /// </summary>
    public class PlayerCharacter : Character
    {
    }
}
