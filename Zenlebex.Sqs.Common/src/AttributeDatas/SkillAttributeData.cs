using System.IO;
using System.Xml;
using Zenlebex.Framework;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	/// <summary>
	/// The skill table, keyed by skill ID: the damage a skill's bullets do and its cooldown.
	/// </summary>
	public class SkillAttributeData : BaseData<int, SkillAttributeData>
	{
		#region Variable
		//ATK的傷害倍率
		private float _damage_PType;
		public float Damage_PType {
			get { return _damage_PType; }
			private set { _damage_PType = value; }
		}

		//固定附加傷害
		private int _damage_NType;
		public int Damage_NType {
			get { return _damage_NType; }
			private set { _damage_NType = value; }
		}

		//冷卻時間(s)
		private float _cdTime;
		public float CDTime {
			get { return _cdTime; }
			private set { _cdTime = value; }
		}
		#endregion

		protected override void FileParser(Stream streamData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			foreach (XmlNode node in root.ChildNodes) {
				SkillAttributeData data = new SkillAttributeData();
				int skillID = 0;
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
						case "ID":
							int id = int.Parse(child_node.InnerText);
							if (Data.ContainsKey(id)) {
								CommonLogger.Error("SkillAttributeData have the same key. ID: " + id);
							}
							else {
								skillID = id;
							}
							break;
						case "DAMAGE_PTYPE":
							data.Damage_PType = float.Parse(child_node.InnerText);
							break;
						case "DAMAGE_NTYPE":
							data.Damage_NType = int.Parse(child_node.InnerText);
							break;
						case "CD_TIME":
							data.CDTime = float.Parse(child_node.InnerText);
							break;
						default:
							break;
					}
				}
				// Rows without a positive ID, or repeating an earlier one, are not stored. Skill ID 0 is an
				// empty skill slot.
				if (skillID > 0) {
					Data.Add(skillID, data);
				}
			}
		}

		/// <summary>
		/// Returns null for an unknown skill ID.
		/// </summary>
		public static SkillAttributeData GetSkillAttribute(int skillID)
		{
			SkillAttributeData skill = null;
			Data.TryGetValue(skillID, out skill);
			return skill;
		}
	}
}
