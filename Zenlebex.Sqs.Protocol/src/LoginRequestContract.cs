/*
 * Carries a login request of account, password, nickname and account type, stored in the inherited
 * Parameters dictionary under Param byte keys. Their types are registered once in the static
 * constructor. The code-taking constructor sets Code and sizes the dictionary by Last, which is 4.
 */
using System.Collections.Generic;
using System.Linq;
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Sqs.Protocol
{
    public class LoginRequestContract : ProtocolContractBase<LoginRequestContract>
    {
        public enum Param : byte
        {
            Account = 0,
            Password,
            NickName,
			AccountType,
			
            /// <summary>
            /// Keep Last as the final member so that it stays equal to the parameter count.
            /// </summary>
            Last
        }

        public new string Account
        {
            get { return (string)Parameters[(byte)Param.Account]; }
            set { Parameters[(byte)Param.Account] = value; }
        }

        public string Password
        {
            get { return (string)Parameters[(byte)Param.Password]; }
            set { Parameters[(byte)Param.Password] = value; }
        }

        public string NickName
        {
            get { return (string)Parameters[(byte)Param.NickName]; }
            set { Parameters[(byte)Param.NickName] = value; }
        }

        /// <summary>
        /// The getter unboxes to short, so the stored value must be a boxed short; an int or a byte
        /// there throws InvalidCastException.
        /// </summary>
        public short AccountType
        {
            get { return (short)Parameters[(byte)Param.AccountType]; }
            set { Parameters[(byte)Param.AccountType] = value; }
        }

		static LoginRequestContract()
        {
            RegisterParameterInfo((byte)Param.Account, typeof(string));
            RegisterParameterInfo((byte)Param.Password, typeof(string));
            RegisterParameterInfo((byte)Param.NickName, typeof(string));
			RegisterParameterInfo((byte)Param.AccountType, typeof(short));
        }

        public LoginRequestContract()
        { }

        public LoginRequestContract(byte code)
        {
            Code = code;
            Parameters = new Dictionary<byte, object>((int)Param.Last);
        }
    }

}
