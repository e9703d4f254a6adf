/*
 * Numbers the event codes from zero, so inserting a member shifts the byte value of every later
 * one.
 */
namespace Zenlebex.Sqs.Protocol
{
    public enum EventCode : byte
    {
        AssignSessionID = 0,
        SyncCreateEntity,
        SyncCreateEntities,
        SyncUpdateEntity,
        SyncUpdateEntities,
        SyncEntityRPC,
        SyncRemoveEntity,
        SyncRemoveEntities,
        ServerStatus,
        AssignConnectionID
    }
}
