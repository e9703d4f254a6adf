/*
 * Holds a key, a secret and a callback URL scheme as string parameters under Param keys 0 to 2.
 * They are registered in the static constructor and filled from an XML element through
 * SetConfigData. The code-taking constructor sets Code and sizes the dictionary by Count, which is
 * 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlebex.Framework.ProtocolContract;
using System.Xml;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Protocol
{
	public class TwitterConfigContract : ProtocolContractBase<TwitterConfigContract>, IConfigContractBase
    {
		public PluginConfigType pluginConfigType { get; set; }

        public enum Param : byte
        {
            Key = 0,
            Secret,
			CallbackUrlScheme,
            /// <summary>
            /// Count must stay last, since its value is both the parameter count and the dictionary
            /// capacity.
            /// </summary>
            Count
        }

        static TwitterConfigContract()
        {
            RegisterParameterInfo((byte)Param.Key, typeof(string));
            RegisterParameterInfo((byte)Param.Secret, typeof(string));
			RegisterParameterInfo((byte)Param.CallbackUrlScheme, typeof(string));
        }

        public TwitterConfigContract()
        { }

        public TwitterConfigContract(byte code)
        {
            Code = code;
            Parameters = new Dictionary<byte, object>((int)Param.Count);
        }

        public string Key
        {
            get { return (string)Parameters[(byte)Param.Key]; }
			set { Parameters[(byte)Param.Key] = value; }
        }

        public string Secret
        {
            get { return (string)Parameters[(byte)Param.Secret]; }
			set { Parameters[(byte)Param.Secret] = value; }
        }

		public string CallbackUrlScheme
		{
			get { return (string)Parameters[(byte)Param.CallbackUrlScheme]; }
			set { Parameters[(byte)Param.CallbackUrlScheme] = value; }
		}

		/// <summary>
		/// Assigns the inner text of direct children named exactly Key, Secret or
		/// CallbackUrlScheme. Other names are ignored, and a child that appears twice keeps the
		/// later text.
		/// </summary>
		public void SetConfigData(XmlNode pluginNameNode)
		{
			foreach (XmlNode childNode in pluginNameNode)
			{
				switch (childNode.Name)
				{
					case "Key":
						this.Key = childNode.InnerText;
						break;

					case "Secret":
						this.Secret = childNode.InnerText;
						break;

					case "CallbackUrlScheme":
						this.CallbackUrlScheme = childNode.InnerText;
						break;
				}
			}
		}
    }
}
