/*
 * Carries a session-authentication request of account name, session Guid, IMEI and device ID. Each
 * value is kept in the inherited Parameters dictionary, with its Param value as the byte key. The
 * static constructor registers every key with its expected type once per class. The code-taking
 * constructor sets Code and allocates the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Sqs.Protocol
{
    public class AuthSessionRequestContract : ProtocolContractBase<AuthSessionRequestContract>
    {
        public enum Param : byte
        {
            Account = 0,
            Session = 1,
			IMEI = 2,
			DeviceID = 3,
			
            /// <summary>
            /// Last is a count sentinel, 4 here, and is used as the dictionary capacity, so new
            /// parameters go above it.
            /// </summary>
            Last
        }

        public new string Account
        {
            get { return (string)Parameters[(byte)Param.Account]; }
            set { Parameters[(byte)Param.Account] = value; }
        }

		public new Guid Session
        {
            get { return (Guid)Parameters[(byte)Param.Session]; }
            set { Parameters[(byte)Param.Session] = value; }
        }

		public string IMEI
		{
			get { return (string)Parameters[(byte)Param.IMEI]; }
			set { Parameters[(byte)Param.IMEI] = value; }
		}
		public string DeviceID
		{
			get { return (string)Parameters[(byte)Param.DeviceID]; }
			set { Parameters[(byte)Param.DeviceID] = value; }
		}
		
		static AuthSessionRequestContract()
        {
            RegisterParameterInfo((byte)Param.Account, typeof(string));
			RegisterParameterInfo((byte)Param.Session, typeof(Guid));
			RegisterParameterInfo((byte)Param.IMEI, typeof(string));
			RegisterParameterInfo((byte)Param.DeviceID, typeof(string));
        }

        public AuthSessionRequestContract()
        { }

        public AuthSessionRequestContract(byte code)
        {
            Code = code;
            Parameters = new Dictionary<byte, object>((int)Param.Last);
        }
    }	
}
