/*
 * Carries a login reply: a ResponseCode outcome plus a session Guid, expiry time, application name
 * and game server address, each held in Parameters under its Param byte key. The static
 * constructor registers all four keys with their types and, unlike the request contracts, passes
 * true as a third argument. The code-taking constructor sets Code and sizes the dictionary by
 * Last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Sqs.Protocol
{
    public class LoginResponseContract: ProtocolContractBase<LoginResponseContract>
    {
        /// <summary>
        /// Values run from 0 for Ok through 6 for FailedServerShutdown, each one above the last.
        /// </summary>
        public enum ResponseCode : short
        {
            Ok = 0,
            FailedMasterServerNotReady,
            FailedGameServerNotReady,
            FailedValidateAccount,
            FailedAccountNotExist,
            FailedValidatePassword,
            FailedServerShutdown
        }

        public enum Param : byte
        {
            SessionID = 0,
            ExpireTime,
            ApplicationName,
            GameServerAddress,
            
            Last
        }

        public new Guid SessionID
        {
            get { return (Guid)Parameters[(byte)Param.SessionID]; }
            set { Parameters[(byte)Param.SessionID] = value; }
        }

        /// <summary>
        /// Unboxes to DateTime, so only a stored DateTime reads back; any other type throws
        /// InvalidCastException.
        /// </summary>
        public DateTime ExpireTime
        {
            get { return (DateTime)Parameters[(byte)Param.ExpireTime]; }
            set { Parameters[(byte)Param.ExpireTime] = value; }
        }

        public string ApplicationName
        {
            get { return (string)Parameters[(byte)Param.ApplicationName]; }
            set { Parameters[(byte)Param.ApplicationName] = value; }
        }

        public string GameServerAddress
        {
            get { return (string)Parameters[(byte)Param.GameServerAddress]; }
            set { Parameters[(byte)Param.GameServerAddress] = value; }
        }

        static LoginResponseContract()
        {
            RegisterParameterInfo((byte)Param.SessionID, typeof(Guid), true);
            RegisterParameterInfo((byte)Param.ExpireTime, typeof(DateTime), true);
            RegisterParameterInfo((byte)Param.ApplicationName, typeof(string), true);
            RegisterParameterInfo((byte)Param.GameServerAddress, typeof(string), true);
        }

        public LoginResponseContract()
        { }

        public LoginResponseContract(byte code)
        {
            Code = code;
            Parameters = new Dictionary<byte, object>((int)Param.Last);
        }
    }

}
