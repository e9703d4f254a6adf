// Stand-in for the maker's sync-entity framework: the caller's connection to the other side. The
// game's client and server each hand in their own.
namespace Zenlebex.Framework.SyncEntityFramework
{
    public interface ISyncPeer<TPeer> where TPeer : class, ISyncPeer<TPeer>
    {
        /// <summary>
        /// Sends one RPC for the entity with entityID to the other side, whose view hands it to
        /// its entity with the same id (SyncViewBase.ReceiveRPC).
        /// </summary>
        void SendEntityRPC(int entityID, int rpcID, object[] args);
    }
}
