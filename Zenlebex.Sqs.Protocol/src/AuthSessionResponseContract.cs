/*
 * Defines the reply to a session-authentication request, which registers no parameters and holds
 * only its code in a fresh, empty dictionary.
 */
using System.Collections.Generic;
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Sqs.Protocol
{
    public class AuthSessionResponseContract : ProtocolContractBase<AuthSessionResponseContract>
    {
		public enum ResponseCode : short
        {
            Ok = 0,
            Fail,
			Shutdown
        }

		public AuthSessionResponseContract()
        { }

        public AuthSessionResponseContract(byte code)
        {
            Code = code;
            Parameters = new Dictionary<byte, object>();
        }
    }
}
