// Stand-in for the maker's sync-entity framework: an entity whose EntityProp fields are filled
// from a serialised property map, and whose RPCs go through the peer of its view to the entity
// with the same id on the other side, where the method with the matching EntityRPC ID runs.
using System;
using System.Collections.Generic;
using System.Reflection;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Framework.SyncEntityFramework
{
    public abstract class SyncEntityBase<TEntity, TPeer, TView>
        where TEntity : SyncEntityBase<TEntity, TPeer, TView>
        where TPeer : class, ISyncPeer<TPeer>
        where TView : SyncViewBase<TPeer>
    {
        private const BindingFlags MEMBER_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The RPC handlers of each entity type, by EntityRPC ID.
        private static readonly Dictionary<Type, Dictionary<int, MethodInfo>> _rpcMethodsByType = new Dictionary<Type, Dictionary<int, MethodInfo>>();

        private int _entityID;
        public int EntityID {
            get { return _entityID; }
            private set { _entityID = value; }
        }

        private byte _entityType;
        public byte EntityType {
            get { return _entityType; }
            private set { _entityType = value; }
        }

        private TView _view;
        /// <summary>
        /// The view the entity is in; set when the view takes the entity in.
        /// </summary>
        public TView View {
            get { return _view; }
            internal set { _view = value; }
        }

        /// <summary>
        /// Fills each field marked EntityProp from the map entry with its ID. Fields without an
        /// entry keep their default.
        /// </summary>
        protected SyncEntityBase(int entityID, byte entityType, Dictionary<byte, object> serializedProps)
        {
            EntityID = entityID;
            EntityType = entityType;
            foreach (FieldInfo field in GetType().GetFields(MEMBER_FLAGS)) {
                EntityPropAttribute prop = field.GetCustomAttribute<EntityPropAttribute>();
                object value;
                if (prop != null && serializedProps.TryGetValue(prop.ID, out value)) {
                    field.SetValue(this, value);
                }
            }
        }

        /// <summary>
        /// Sends the RPC for this entity through the peer of its view.
        /// </summary>
        protected void SendRPC(int rpcID, params object[] args)
        {
            View.Peer.SendEntityRPC(EntityID, rpcID, args);
        }

        /// <summary>
        /// Runs the method whose EntityRPC ID is rpcID with the arguments as they came; a trailing
        /// array for a params parameter is passed on as that array.
        /// </summary>
        internal void ReceiveRPC(int rpcID, object[] args)
        {
            MethodInfo method;
            if (GetRPCMethods(GetType()).TryGetValue(rpcID, out method)) {
                method.Invoke(this, args);
            }
            else {
                CommonLogger.Error("[SyncEntityBase.ReceiveRPC] " + GetType().Name + " has no handler for rpc " + rpcID);
            }
        }

        private static Dictionary<int, MethodInfo> GetRPCMethods(Type entityType)
        {
            Dictionary<int, MethodInfo> methods;
            if (!_rpcMethodsByType.TryGetValue(entityType, out methods)) {
                methods = new Dictionary<int, MethodInfo>();
                foreach (MethodInfo method in entityType.GetMethods(MEMBER_FLAGS)) {
                    // inherit: true finds the attribute of the base method an override replaces.
                    EntityRPCAttribute rpc = method.GetCustomAttribute<EntityRPCAttribute>(true);
                    if (rpc != null) {
                        methods[rpc.ID] = method;
                    }
                }
                _rpcMethodsByType[entityType] = methods;
            }
            return methods;
        }
    }
}
