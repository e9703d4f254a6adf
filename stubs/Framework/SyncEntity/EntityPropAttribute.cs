// Stand-in for the maker's sync-entity framework: marks a field of a sync entity as one
// synchronised property, with the byte ID under which its value travels.
using System;

namespace Zenlebex.Framework.SyncEntityFramework
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EntityPropAttribute : Attribute
    {
        public byte ID { get; set; }
    }
}
