/*
 * Lets a config contract carry its plugin type and be filled from an XML element.
 */
using System.Xml;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Protocol
{
	public interface IConfigContractBase
	{

		PluginConfigType pluginConfigType { get; set; }
		void SetConfigData(XmlNode pluginNameNode);
	}
}
