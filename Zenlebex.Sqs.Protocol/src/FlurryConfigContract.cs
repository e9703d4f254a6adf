/*
 * Holds a single string setting, APIKey, stored in Parameters under key 0. SetConfigData fills it
 * from an XML element by copying the inner text of any child named exactly APIKey. Other children
 * are ignored, and if several children match, the last one wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlebex.Framework.ProtocolContract;
using System.Xml;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Protocol
{
	public class FlurryConfigContract : ProtocolContractBase<FlurryConfigContract>, IConfigContractBase
    {
		public PluginConfigType pluginConfigType { get; set; }

        public enum Param : byte
        {
            APIKey = 0,
            /// <summary>
            /// Count is 1, the capacity given to the dictionary.
            /// </summary>
            Count
        }

        static FlurryConfigContract()
        {
            RegisterParameterInfo((byte)Param.APIKey, typeof(string));
        }

        public FlurryConfigContract()
        { }

        public FlurryConfigContract(byte code)
        {
            Code = code;
			Parameters = new Dictionary<byte, object>((int)Param.Count);
        }

        public new string APIKey
        {
            get { return (string)Parameters[(byte)Param.APIKey]; }
			set { Parameters[(byte)Param.APIKey] = value; }
        }

		public void SetConfigData(XmlNode pluginNameNode)
		{
			foreach (XmlNode paramNode in pluginNameNode)
			{
				switch (paramNode.Name)
				{
					case "APIKey":
						this.APIKey = paramNode.InnerText;
						break;
				}
			}
		} 
    }
}
