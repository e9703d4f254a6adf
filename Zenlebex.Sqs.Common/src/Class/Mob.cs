namespace Zenlebex.Sqs.Common.Class
{
    /// <summary>
    /// A monster; the character manager tells it from a Player by its type.
    /// </summary>
    public class Mob : Character
    {
    }
}
