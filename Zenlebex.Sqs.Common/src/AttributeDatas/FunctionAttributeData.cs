using System;
using System.IO;
using System.Xml;
using Zenlebex.Framework;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	//功能的屬性
	public class FunctionAttributeData : BaseData<int, FunctionAttributeData>
	{
		/// <summary>
		/// Numbered as ItemType numbers its members (Character 0 as Char, Weapon 1 as Weapons, ...
		/// SpecialItem 7 as BuffItem): LootAttributeData gives a bonus to the loot rows whose
		/// ItemType has the same number.
		/// </summary>
		public enum FunctionTypes
		{
			Character = 0,
			Weapon,
			Armor,
			Necklace,
			Ring,
			Normal,
			EvolutionMaterial,
			SpecialItem
		}

		#region Variable
		//功能ID
		private int _functionID;
		public int FunctionID {
			get { return _functionID; }
			private set { _functionID = value; }
		}

		//功能類型
		private FunctionTypes _type;
		public FunctionTypes Type {
			get { return _type; }
			private set { _type = value; }
		}

		//加到權重上的值
		private int _weightBonus;
		public int WeightBonus {
			get { return _weightBonus; }
			private set { _weightBonus = value; }
		}
		#endregion

		protected override void FileParser(Stream streamData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			foreach (XmlNode node in root.ChildNodes) {
				FunctionAttributeData data = new FunctionAttributeData();
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
						case "ID":
							int id = int.Parse(child_node.InnerText);
							if (Data.ContainsKey(id)) {
								CommonLogger.Error("FunctionAttributeData have the same key. functionID: " + id);
							}
							else {
								data.FunctionID = id;
							}
							break;
						case "TYPE":
							data.Type = (FunctionTypes)int.Parse(child_node.InnerText);
							break;
						case "WEIGHT_BONUS":
							data.WeightBonus = int.Parse(child_node.InnerText);
							break;
						default:
							break;
					}
				}
				// Rows without a positive ID, and later copies of an ID, are not stored.
				if (data.FunctionID > 0) {
					Data.Add(data.FunctionID, data);
				}
			}
		}
	}
}
