/*
 * Numbers the client connection channels; TotalChannelNumber equals the count of the three values
 * before it.
 */
namespace Zenlebex.Sqs.Protocol
{
    public enum Channel : byte
    {
        ClientAndLoginServer = 0,
        ClientAndGameServer,
        ClientAndRTGameServer,
        TotalChannelNumber
    }
}
