/*
 * Carries a client request for configuration as two byte parameters, a platform type and a plugin
 * config type. Both are registered in the static constructor and stored in Parameters under their
 * Param keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Sqs.Protocol
{
    public class ReqClientConfigContract : ProtocolContractBase<ReqClientConfigContract>
    {
        public enum Param : byte
        {
            PlatformType = 0,
            PluginConfigType,
            Count
        }

        static ReqClientConfigContract()
        {
            RegisterParameterInfo((byte)Param.PlatformType, typeof(byte));
            RegisterParameterInfo((byte)Param.PluginConfigType, typeof(byte));
        }

        public ReqClientConfigContract()
        { }

        public ReqClientConfigContract(byte code)
        {
            Code = code;
            Parameters = new Dictionary<byte, object>((int)Param.Count);
        }

        public byte PlatformType
        {
            get { return (byte)Parameters[(byte)Param.PlatformType]; }
			set { Parameters[(byte)Param.PlatformType] = value; }
        }

        /// <summary>
        /// Typed and registered as byte, and the getter unboxes only a stored byte; a boxed int
        /// throws InvalidCastException.
        /// </summary>
        public byte PluginConfigType
        {
            get { return (byte)Parameters[(byte)Param.PluginConfigType]; }
			set { Parameters[(byte)Param.PluginConfigType] = value; }
        }
    }
}
