// Stand-in for the maker's framework contract base: an operation code with its parameters by key,
// and the type registered for each key of a contract.
using System;
using System.Collections.Generic;

namespace Zenlebex.Framework.ProtocolContract
{
    public abstract class ProtocolContractBase<T> where T : ProtocolContractBase<T>
    {
        private static readonly Dictionary<byte, KeyValuePair<Type, bool>> parameterInfos = new Dictionary<byte, KeyValuePair<Type, bool>>();

        public byte Code { get; set; }

        public Dictionary<byte, object> Parameters { get; set; }

        public static IReadOnlyDictionary<byte, KeyValuePair<Type, bool>> ParameterInfos
        {
            get { return parameterInfos; }
        }

        protected static void RegisterParameterInfo(byte key, Type type)
        {
            RegisterParameterInfo(key, type, false);
        }

        protected static void RegisterParameterInfo(byte key, Type type, bool flag)
        {
            parameterInfos[key] = new KeyValuePair<Type, bool>(type, flag);
        }
    }
}
