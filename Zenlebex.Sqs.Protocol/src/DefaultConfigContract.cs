/*
 * Holds default client settings (a bundle version, a short version code and an update URL) as
 * string parameters keyed by Param, filled from an XML element through SetConfigData. The static
 * constructor registers the three keys, and the code-taking constructor sets Code and sizes the
 * dictionary by Count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlebex.Framework.ProtocolContract;
using System.Xml;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Protocol
{
	public class DefaultConfigContract : ProtocolContractBase<DefaultConfigContract>, IConfigContractBase
    {
		/// <summary>
		/// This is an ordinary property, not stored in Parameters, so it is not one of the
		/// registered keys.
		/// </summary>
		public PluginConfigType pluginConfigType { get; set; }

        public enum Param : byte
        {
            BundleVersion = 0,
            ShortVersionCode,
            UpdateVersionURL,
            Count
        }

        static DefaultConfigContract()
        {
            RegisterParameterInfo((byte)Param.BundleVersion, typeof(string));
            RegisterParameterInfo((byte)Param.ShortVersionCode, typeof(string));
			RegisterParameterInfo((byte)Param.UpdateVersionURL, typeof(string));
        }

        public DefaultConfigContract()
        { }

        public DefaultConfigContract(byte code)
        {
            Code = code;
			Parameters = new Dictionary<byte, object>((int)Param.Count);
        }

        public new string BundleVersion
        {
            get { return (string)Parameters[(byte)Param.BundleVersion]; }
			set { Parameters[(byte)Param.BundleVersion] = value; }
        }

		public string ShortVersionCode
		{
			get { return (string)Parameters[(byte)Param.ShortVersionCode]; }
			set { Parameters[(byte)Param.ShortVersionCode] = value; }
		}

		public string UpdateVersionURL
		{
			get { return (string)Parameters[(byte)Param.UpdateVersionURL]; }
			set { Parameters[(byte)Param.UpdateVersionURL] = value; }
		}

		/// <summary>
		/// Reads each direct child of the element and matches its name case-sensitively. Unknown
		/// names are skipped, a repeated name overwrites the earlier value, and a missing name
		/// leaves its key unset.
		/// </summary>
		public void SetConfigData(XmlNode pluginNameNode)
		{
			foreach (XmlNode childNode in pluginNameNode)
			{
				switch (childNode.Name)
				{
					case "BundleVersion":
						this.BundleVersion = childNode.InnerText;
						break;

					case "ShortVersionCode":
						this.ShortVersionCode = childNode.InnerText;
						break;

					case "UpdateVersionURL":
						this.UpdateVersionURL = childNode.InnerText;
						break;
				}
			}
		}
    }
}
