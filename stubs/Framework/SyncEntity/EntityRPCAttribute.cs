// Stand-in for the maker's sync-entity framework: marks a method of a sync entity as the handler
// of the RPC with this ID. An override without the attribute still answers to its base's ID.
using System;

namespace Zenlebex.Framework.SyncEntityFramework
{
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public class EntityRPCAttribute : Attribute
    {
        public int ID { get; set; }
    }
}
