/*
 * Reads an XML table of loading-screen rows, storing each row in Data under its zero-based
 * position and grouping texture names by LoadingID in a static map that GetPicNameList serves. A
 * row whose LoadingID is 0 or whose TEXTURE_NAME is empty is logged and kept out of the map. A
 * texture name already listed under the same LoadingID is logged instead of added twice. The map
 * is static and FileParser only adds to it, so names from every parse remain.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Zenlebex.Framework;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	public class LoadingAttributeData : BaseData<uint, LoadingAttributeData>
	{
		#region Variable
		//每個索引對應的表格內容
		private uint _dataIndex;
		public uint DataIndex {
			get { return _dataIndex; }
			private set { _dataIndex = value; }
		}

		//Loading圖的ID
		private uint _loadingID;
		public uint LoadingID {
			get { return _loadingID; }
			private set { _loadingID = value; }
		}

		//TEXTURE的檔名
		private string _textureName;
		public string TextureName {
			get { return _textureName; }
			private set { _textureName = value; }
		}
		#endregion

		protected override void FileParser(Stream streamData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			uint i = 0;
			foreach (XmlNode node in root.ChildNodes) {
				LoadingAttributeData data = new LoadingAttributeData();
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
						case "ID":
							uint id = uint.Parse(child_node.InnerText);
							if (Data.ContainsKey(i)) {
								CommonLogger.Error("LoadingAttributeData have the same key. loadingID: " + id);
							}
							else {
								data.LoadingID = id;
							}
							break;
						case "TEXTURE_NAME":
							data.TextureName = child_node.InnerText;
							break;
						default:
							break;
					}
				}

				if (data.LoadingID > 0 && !string.IsNullOrEmpty(data.TextureName)) {
					if (_picsName.ContainsKey (data.LoadingID)) {
						if(!_picsName[data.LoadingID].Contains(data.TextureName)) {
							_picsName[data.LoadingID].Add(data.TextureName);
						} else {
							CommonLogger.Error("LoadingAttributeData have the same key. TextureName: " + data.TextureName);	
						}
					} else {
						_picsName.Add(data.LoadingID, new List<string>());
						_picsName[data.LoadingID].Add(data.TextureName);
					}
				} else {
					CommonLogger.Error("LoadingAttributeData LoadingID <= 0 or  data.TextureName is empty.");
				}

				// The row is stored under its position even when it was kept out of the texture
				// map, so keys run 0, 1, 2 with no gaps and DataIndex ends as the last row's key.
				Data.Add(i, data);
				DataIndex = i;
				i += 1;
			}
		}

		//Loading ID List
		private static Dictionary< uint, List<string> > _picsName = new Dictionary<uint, List<string>>();

		/// <summary>
		/// Returns the shared list itself, so changes a caller makes show up for later callers; an
		/// unknown LoadingID gives null.
		/// </summary>
		public static List<string> GetPicNameList(uint loadingID) {
			List<string> picNames;

			if (_picsName.TryGetValue(loadingID, out picNames)) {
				return picNames;
			}
			return null;
		}
	}
}
