/*
 * Screens a UI link can point to, with None at zero as the default value.
 */
namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// UI linktype
    /// </summary>
    public enum LinkUIType
    {
        None = 0,
        Friend,
        PVE,
        Enhance,
        Evolution,
        Compose,
        ShoppingMall,
        PVP,
        WorldBoss,
        InfiniteChallenge,
    }
}
