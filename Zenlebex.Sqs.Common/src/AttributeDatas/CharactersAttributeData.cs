/*
 * Loads the character table from XML into Data, keyed by the uint character ID. A row carries only
 * its ID, and every other element is ignored.
 */
using System;
using System.IO;
using System.Xml;
using Zenlebex.Framework;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	//角色的屬性
	public class CharactersAttributeData : BaseData<uint, CharactersAttributeData>
	{
		#region Variable
		//角色ID
		private uint _characterID;
		public uint CharacterID {
			get { return _characterID; }
			private set { _characterID = value; }
		}
		#endregion

		protected override void FileParser(Stream streamData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			foreach (XmlNode node in root.ChildNodes) {
				CharactersAttributeData data = new CharactersAttributeData();
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
						case "ID":
							// uint.Parse throws on negative or non-numeric text, so a bad ID ends
							// the parse instead of skipping the row.
							uint id = uint.Parse(child_node.InnerText);
							if (Data.ContainsKey(id)) {
								CommonLogger.Error("CharactersAttributeData have the same key. characterID: " + id);
							}
							else {
								// Because the ID is kept on the row itself, each stored key
								// matches its row's CharacterID.
								data.CharacterID = id;
							}
							break;
						default:
							break;
					}
				}
				// Rows without an ID, and later copies of an ID, keep 0 and are not stored.
				if (data.CharacterID != 0) {
					Data.Add(data.CharacterID, data);
				}
			}
		}
	}
}
