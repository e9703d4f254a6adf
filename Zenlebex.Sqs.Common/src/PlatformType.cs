/*
 * Client platforms; Count is 2, the number of platforms listed before it.
 */
namespace Zenlebex.Sqs.Common
{
    public enum PlatformType
    {
        None = -1,
        Android = 0,    // VendingPlatformType.GooglePlay
        iOS = 1,        // VendingPlatformType.AppleAppStore
        Count = 2,
    }
}
