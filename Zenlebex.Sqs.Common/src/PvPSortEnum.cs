/*
 * PvP sort keys stored in a byte, with Rating at zero as the default.
 */
namespace Zenlebex.Sqs.Common
{
    public enum PvPSortEnum : byte
    {
        Rating = 0,
        CountWins,
        CountPlay,
        BattlePoint,
    }
}
