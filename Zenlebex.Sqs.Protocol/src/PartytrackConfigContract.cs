/*
 * Holds two string settings, ID and Key, stored in Parameters under keys 0 and 1 and filled from
 * an XML element by SetConfigData. The static constructor registers both keys, and the code-taking
 * constructor sets Code and sizes the dictionary by Count, which is 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlebex.Framework.ProtocolContract;
using System.Xml;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Protocol
{
	public class PartytrackConfigContract : ProtocolContractBase<PartytrackConfigContract>, IConfigContractBase
    {
		public PluginConfigType pluginConfigType { get; set; }

        public enum Param : byte
        {
            ID = 0,
            Key,
            Count
        }

        static PartytrackConfigContract()
        {
            RegisterParameterInfo((byte)Param.ID, typeof(string));
            RegisterParameterInfo((byte)Param.Key, typeof(string));
        }

        public PartytrackConfigContract()
        { }

        public PartytrackConfigContract(byte code)
        {
            Code = code;
            Parameters = new Dictionary<byte, object>((int)Param.Count);
        }

        public new string ID
        {
            get { return (string)Parameters[(byte)Param.ID]; }
			set { Parameters[(byte)Param.ID] = value; }
        }

        public string Key
        {
            get { return (string)Parameters[(byte)Param.Key]; }
			set { Parameters[(byte)Param.Key] = value; }
        }

		/// <summary>
		/// Copies the inner text of direct children named exactly ID or Key. Other names are
		/// ignored, and a repeated name keeps the last value.
		/// </summary>
		public void SetConfigData(XmlNode pluginNameNode)
		{
			foreach (XmlNode childNode in pluginNameNode)
			{
				switch (childNode.Name)
				{
					case "ID":
						this.ID = childNode.InnerText;
						break;

					case "Key":
						this.Key = childNode.InnerText;
						break;
				}
			}
		}
    }
}
