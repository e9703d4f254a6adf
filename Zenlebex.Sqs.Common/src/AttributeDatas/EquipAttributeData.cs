/*
 * Loads the equipment table from XML into Data, keyed by the uint equip ID, together with each
 * row's Category number.
 */
using System;
using System.IO;
using System.Xml;
using Zenlebex.Framework;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	//裝備的屬性
	public class EquipAttributeData : BaseData<uint, EquipAttributeData>
	{
		#region Variable
		//裝備ID
		private uint _equipID;
		public uint EquipID {
			get { return _equipID; }
			private set { _equipID = value; }
		}

		//ItemType的編號
		private int _category;
		public int Category {
			get { return _category; }
			private set { _category = value; }
		}
		#endregion

		protected override void FileParser(Stream streamData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			foreach (XmlNode node in root.ChildNodes) {
				EquipAttributeData data = new EquipAttributeData();
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
						case "ID":
							uint id = uint.Parse(child_node.InnerText);
							if (Data.ContainsKey(id)) {
								CommonLogger.Error("EquipAttributeData have the same key. equipID: " + id);
							}
							else {
								// The ID field doubles as the not-stored marker, so a row whose ID
								// was missing or already taken stays at 0 and is dropped below.
								data.EquipID = id;
							}
							break;
						case "CATEGORY":
							// Kept as a raw int; nothing here checks it against ItemType's
							// members.
							data.Category = int.Parse(child_node.InnerText);
							break;
						default:
							break;
					}
				}
				// Rows without an ID, and later copies of an ID, keep 0 and are not stored.
				if (data.EquipID != 0) {
					Data.Add(data.EquipID, data);
				}
			}
		}
	}
}
