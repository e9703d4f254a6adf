// Stand-in for the maker's sync-entity framework: the entities that one peer sees, by id, and
// that peer. An RPC that arrives for an entity id is handed to that entity.
using System;
using System.Collections.Generic;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Framework.SyncEntityFramework
{
    public abstract class SyncViewBase<TPeer> where TPeer : class, ISyncPeer<TPeer>
    {
        private readonly Dictionary<int, Action<int, object[]>> _rpcReceivers = new Dictionary<int, Action<int, object[]>>();

        private TPeer _peer;
        public TPeer Peer {
            get { return _peer; }
            private set { _peer = value; }
        }

        protected SyncViewBase(TPeer peer)
        {
            Peer = peer;
        }

        /// <summary>
        /// Takes the entity into this view: its RPCs go out through this view's peer, and RPCs
        /// arriving for its id reach it. An entity with the same id is replaced.
        /// </summary>
        public void AddEntity<TEntity, TView>(SyncEntityBase<TEntity, TPeer, TView> entity)
            where TEntity : SyncEntityBase<TEntity, TPeer, TView>
            where TView : SyncViewBase<TPeer>
        {
            entity.View = (TView)this;
            _rpcReceivers[entity.EntityID] = entity.ReceiveRPC;
        }

        /// <summary>
        /// Hands an RPC that arrived from the peer to the entity with entityID.
        /// </summary>
        public void ReceiveRPC(int entityID, int rpcID, object[] args)
        {
            Action<int, object[]> receiver;
            if (_rpcReceivers.TryGetValue(entityID, out receiver)) {
                receiver(rpcID, args);
            }
            else {
                CommonLogger.Error("[SyncViewBase.ReceiveRPC] no entity with id " + entityID + " for rpc " + rpcID);
            }
        }
    }
}
