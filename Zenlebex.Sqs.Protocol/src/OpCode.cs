/*
 * Numbers operation codes. The first eleven run from 0 to 10, and the config group restarts at
 * 100, so FlurryConfig is 105.
 */
namespace Zenlebex.Sqs.Protocol
{
    public enum OpCode : byte
    {
        SyncCreateEntity = 0,
        SyncCreateEntities,
        SyncUpdateEntity,
        SyncUpdateEntities,
        SyncEntityRPC,
        SyncRemoveEntity,
        SyncRemoveEntities,
        Login,
		AuthSession,
        CheckVersion,
        CheckMaintenance,
		ReqClientConfig = 100,
		DefaultConfig,
		ReviewServerConfig,
		TwitterConfig,
		PartytrackConfig,
		FlurryConfig
    }
}
