/*
 * Holds three string settings (the server IP, the web server IP and the asset remote path) in
 * Parameters under Param keys 0 to 2, and fills them from an XML element through SetConfigData.
 * The static constructor registers each key as string. The code-taking constructor sets Code and
 * sizes the dictionary by Count, which is 3 here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlebex.Framework.ProtocolContract;
using System.Xml;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Protocol
{
	public class ReviewServerConfigContract : ProtocolContractBase<ReviewServerConfigContract>, IConfigContractBase
    {
		/// <summary>
		/// Lives outside Parameters, so it is never one of the registered keys.
		/// </summary>
		public PluginConfigType pluginConfigType { get; set; }

        public enum Param : byte
        {
            ServerIP = 0,
            WebServerIP,
			AssetRemotePath,
            Count
        }

        static ReviewServerConfigContract()
        {
            RegisterParameterInfo((byte)Param.ServerIP, typeof(string));
            RegisterParameterInfo((byte)Param.WebServerIP, typeof(string));
			RegisterParameterInfo((byte)Param.AssetRemotePath, typeof(string));
        }

        public ReviewServerConfigContract()
        { }

        public ReviewServerConfigContract(byte code)
        {
            Code = code;
            Parameters = new Dictionary<byte, object>((int)Param.Count);
        }

        public string ServerIP
        {
            get { return (string)Parameters[(byte)Param.ServerIP]; }
			set { Parameters[(byte)Param.ServerIP] = value; }
        }

        public string WebServerIP
        {
            get { return (string)Parameters[(byte)Param.WebServerIP]; }
			set { Parameters[(byte)Param.WebServerIP] = value; }
        }

		public string AssetRemotePath
		{
			get { return (string)Parameters[(byte)Param.AssetRemotePath]; }
			set { Parameters[(byte)Param.AssetRemotePath] = value; }
		}

		/// <summary>
		/// Walks the element's direct children and assigns the inner text of those named ServerIP,
		/// WebServerIP or AssetRemotePath. Other names are skipped, and a repeated name keeps its
		/// last value.
		/// </summary>
		public void SetConfigData(XmlNode pluginNameNode)
		{
			foreach (XmlNode childNode in pluginNameNode)
			{
				switch (childNode.Name)
				{
					case "ServerIP":
						this.ServerIP = childNode.InnerText;
						break;

					case "WebServerIP":
						this.WebServerIP = childNode.InnerText;
						break;

					case "AssetRemotePath":
						this.AssetRemotePath = childNode.InnerText;
						break;
				}
			}
		}
    }
}
