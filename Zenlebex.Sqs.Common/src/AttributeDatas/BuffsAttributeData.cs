/*
 * Reads the buff table from an XML stream into the shared Data dictionary, one BuffsAttributeData
 * per child of the root element, keyed by its ID. Each row's child elements are matched by name
 * and parsed into the row's properties, and any element the switch does not name is skipped. An
 * element missing from a row leaves its property at the default, 0 or false. The setters are
 * private, so outside this class a row can only be read.
 */
using System.IO;
using System.Xml;
using Zenlebex.Framework;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	/// <summary>
	/// The buff table, keyed by buff ID. When a BuffState applies a row, a flat value (ATKAdd, ...)
	/// takes priority over its share in ten-thousandths (ATKPlus, ...).
	/// </summary>
	public class BuffsAttributeData : BaseData<int, BuffsAttributeData>
	{
		#region Variable
		//持續時間(s)
		private float _duration;
		public float Duration {
			get { return _duration; }
			private set { _duration = value; }
		}

		//暈眩
		private bool _daze;
		public bool Daze {
			get { return _daze; }
			private set { _daze = value; }
		}

		//無敵
		private bool _invincible;
		public bool Invincible {
			get { return _invincible; }
			private set { _invincible = value; }
		}

		//持續回血或掉血的間隔(s), 0 為進入時作用一次
		private float _dot;
		/// <summary>
		/// A positive value is a repeat interval in seconds, so 0.5 means one tick every half
		/// second.
		/// </summary>
		public float Dot {
			get { return _dot; }
			private set { _dot = value; }
		}

		//免疫的Buff Type, 99 為免疫擊退, 0 為無
		private int _immunity;
		public int Immunity {
			get { return _immunity; }
			private set { _immunity = value; }
		}

		//ATK固定增加
		private int _atkAdd;
		public int ATKAdd {
			get { return _atkAdd; }
			private set { _atkAdd = value; }
		}

		//ATK萬分比增加
		private int _atkPlus;
		/// <summary>
		/// A share in ten-thousandths: 2500 stands for 2500 / 10000 = 25%.
		/// </summary>
		public int ATKPlus {
			get { return _atkPlus; }
			private set { _atkPlus = value; }
		}

		//HP固定增加
		private int _hpAdd;
		public int HPAdd {
			get { return _hpAdd; }
			private set { _hpAdd = value; }
		}

		//HP萬分比增加(MaxHP)
		private int _hpPlus;
		public int HPPlus {
			get { return _hpPlus; }
			private set { _hpPlus = value; }
		}

		//DEF固定增加
		private int _defAdd;
		public int DEFAdd {
			get { return _defAdd; }
			private set { _defAdd = value; }
		}

		//DEF萬分比增加
		private int _defPlus;
		public int DEFPlus {
			get { return _defPlus; }
			private set { _defPlus = value; }
		}

		//移動速度增益(比例)
		private float _spdPlus;
		/// <summary>
		/// Unlike the int shares around it, this is a float ratio, so 25% is written as 0.25 rather
		/// than 2500.
		/// </summary>
		public float SPDPlus {
			get { return _spdPlus; }
			private set { _spdPlus = value; }
		}

		//爆擊率固定增加(萬分之一)
		private int _criRateAdd;
		public int CriRateAdd {
			get { return _criRateAdd; }
			private set { _criRateAdd = value; }
		}

		//爆擊率萬分比增加
		private int _criRatePlus;
		public int CriRatePlus {
			get { return _criRatePlus; }
			private set { _criRatePlus = value; }
		}

		//爆擊傷害固定增加(萬分之一)
		private int _criDmgAdd;
		public int CriDmgAdd {
			get { return _criDmgAdd; }
			private set { _criDmgAdd = value; }
		}

		//爆擊傷害萬分比增加
		private int _criDmgPlus;
		public int CriDmgPlus {
			get { return _criDmgPlus; }
			private set { _criDmgPlus = value; }
		}

		//淨化組, 清除同組的Buff, 0 為無
		private int _purify;
		public int Purify {
			get { return _purify; }
			private set { _purify = value; }
		}

		//Buff類型, 免疫以此判斷
		private byte _type;
		/// <summary>
		/// A byte, so TYPE text below 0 or above 255 makes byte.Parse throw.
		/// </summary>
		public byte Type {
			get { return _type; }
			private set { _type = value; }
		}
		#endregion

		/// <summary>
		/// Data is checked as rows are added, so a second row with an ID already stored is logged
		/// and dropped, and the first row keeps the key.
		/// </summary>
		protected override void FileParser(Stream streamData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			// Every child of the root is treated as a row, including an XML comment node. Such a
			// node has no ID element, so the check on buffID below skips it.
			foreach (XmlNode node in root.ChildNodes) {
				BuffsAttributeData data = new BuffsAttributeData();
				// Stays 0 unless an ID not yet in Data is read, which is what keeps rejected rows
				// out of Data.
				int buffID = 0;
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
						case "ID":
							// int.Parse throws on empty or non-numeric text, and the exception
							// leaves FileParser instead of skipping just this row.
							int id = int.Parse(child_node.InnerText);
							if (Data.ContainsKey(id)) {
								CommonLogger.Error("BuffsAttributeData have the same key. ID: " + id);
							}
							else {
								buffID = id;
							}
							break;
						case "DURATION":
							data.Duration = float.Parse(child_node.InnerText);
							break;
						case "DAZE":
							// Only the exact text "1" gives true; "0", "true" and an empty element
							// all give false.
							data.Daze = (child_node.InnerText == "1") ? true : false;
							break;
						case "INVINCIBLE":
							data.Invincible = (child_node.InnerText == "1") ? true : false;
							break;
						case "DOT":
							data.Dot = float.Parse(child_node.InnerText);
							break;
						case "IMMUNITY":
							data.Immunity = int.Parse(child_node.InnerText);
							break;
						case "ATK_ADD":
							data.ATKAdd = int.Parse(child_node.InnerText);
							break;
						case "ATK_PLUS":
							data.ATKPlus = int.Parse(child_node.InnerText);
							break;
						case "HP_ADD":
							data.HPAdd = int.Parse(child_node.InnerText);
							break;
						case "HP_PLUS":
							data.HPPlus = int.Parse(child_node.InnerText);
							break;
						case "DEF_ADD":
							data.DEFAdd = int.Parse(child_node.InnerText);
							break;
						case "DEF_PLUS":
							data.DEFPlus = int.Parse(child_node.InnerText);
							break;
						case "SPD_PLUS":
							data.SPDPlus = float.Parse(child_node.InnerText);
							break;
						case "CRI_RATE_ADD":
							data.CriRateAdd = int.Parse(child_node.InnerText);
							break;
						case "CRI_RATE_PLUS":
							data.CriRatePlus = int.Parse(child_node.InnerText);
							break;
						case "CRI_DMG_ADD":
							data.CriDmgAdd = int.Parse(child_node.InnerText);
							break;
						case "CRI_DMG_PLUS":
							data.CriDmgPlus = int.Parse(child_node.InnerText);
							break;
						case "PURIFY":
							data.Purify = int.Parse(child_node.InnerText);
							break;
						case "TYPE":
							data.Type = byte.Parse(child_node.InnerText);
							break;
						default:
							break;
					}
				}
				// Rows without a positive ID, or repeating an earlier one, are not stored.
				if (buffID > 0) {
					Data.Add(buffID, data);
				}
			}
		}
	}
}
