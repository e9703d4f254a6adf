/*
 * Reads the bullet table from an XML stream into the shared Data dictionary, keyed by bullet ID,
 * with one row per child of the root. Each named child element is parsed into a privately set
 * property, and any other element is ignored. An element missing from a row leaves its default: 0,
 * false or null.
 */
using System.IO;
using System.Xml;
using Zenlebex.Framework;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	/// <summary>
	/// The bullet table, keyed by bullet ID: what a hit does to the character it reaches.
	/// </summary>
	public class BulletAttributeData : BaseData<int, BulletAttributeData>
	{
		#region Variable
		//命中後附加的Buff ID, 0 為不附加
		private int _buffID;
		public int BuffID {
			get { return _buffID; }
			private set { _buffID = value; }
		}

		//以BulletDamage取代技能的傷害倍率
		private bool _replaceDamage;
		public bool ReplaceDamage {
			get { return _replaceDamage; }
			private set { _replaceDamage = value; }
		}

		//ReplaceDamage時的ATK倍率
		private float _bulletDamage;
		public float BulletDamage {
			get { return _bulletDamage; }
			private set { _bulletDamage = value; }
		}

		//擊退距離
		private float _knockBack_D;
		public float KnockBack_D {
			get { return _knockBack_D; }
			private set { _knockBack_D = value; }
		}

		//擊退時間
		private float _knockBack_T;
		public float KnockBack_T {
			get { return _knockBack_T; }
			private set { _knockBack_T = value; }
		}

		//附加Buff的機率(0~100)
		private int _probability;
		/// <summary>
		/// A percentage, not ten-thousandths like the buff table: 30 means a 30 in 100 chance.
		/// </summary>
		public int Probability {
			get { return _probability; }
			private set { _probability = value; }
		}

		//命中特效
		private string _hitEffect;
		/// <summary>
		/// Kept as the raw element text with no parsing; null when the row has no HIT_EFFECT
		/// element.
		/// </summary>
		public string HitEffect {
			get { return _hitEffect; }
			private set { _hitEffect = value; }
		}
		#endregion

		protected override void FileParser(Stream streamData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			foreach (XmlNode node in root.ChildNodes) {
				BulletAttributeData data = new BulletAttributeData();
				// Stays 0 when the row's ID is missing or already stored, so the row is not added
				// below.
				int bulletID = 0;
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
						case "ID":
							// A malformed ID throws out of the whole parse instead of dropping
							// only this row.
							int id = int.Parse(child_node.InnerText);
							if (Data.ContainsKey(id)) {
								CommonLogger.Error("BulletAttributeData have the same key. ID: " + id);
							}
							else {
								bulletID = id;
							}
							break;
						case "BUFF_ID":
							data.BuffID = int.Parse(child_node.InnerText);
							break;
						case "REPLACE_DAMAGE":
							// Replacement is on only for the exact text "1"; any other text leaves
							// it off.
							data.ReplaceDamage = (child_node.InnerText == "1") ? true : false;
							break;
						case "BULLET_DAMAGE":
							data.BulletDamage = float.Parse(child_node.InnerText);
							break;
						case "KNOCKBACK_D":
							data.KnockBack_D = float.Parse(child_node.InnerText);
							break;
						case "KNOCKBACK_T":
							data.KnockBack_T = float.Parse(child_node.InnerText);
							break;
						case "PROBABILITY":
							data.Probability = int.Parse(child_node.InnerText);
							break;
						case "HIT_EFFECT":
							data.HitEffect = child_node.InnerText;
							break;
						default:
							break;
					}
				}
				// Rows without a positive ID, or repeating an earlier one, are not stored.
				if (bulletID > 0) {
					Data.Add(bulletID, data);
				}
			}
		}
	}
}
