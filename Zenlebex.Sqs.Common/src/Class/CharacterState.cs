/*
 * Names a character's state: idle, in battle, or dead.
 */
namespace Zenlebex.Sqs.Common.Class
{
    public enum CharacterState
    {
        Idle,
        Battle,
        Dead
    }
}
