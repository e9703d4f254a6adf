/*
 * Purchase progress and outcome states stored in a byte. Created is zero, so it is the default
 * value, and the states count up to ServerError at 10.
 */
namespace Zenlebex.Sqs.Common
{
    public enum PurchaseState : byte
    {
        Created = 0,
        Purchased,
        Finished,
        PurchaseFailed,
        CantConnectToServer,
        GiveItemFailed,
        SecondAuthenticationNotReady,
        SecondAuthenticationFailed,
        CantConnectToPlatform,
        DuplicateOrder,
        ServerError,
    }
}
