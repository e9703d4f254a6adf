/*
 * Loads marquee message templates from XML into Data keyed by MarqueeTypes and formats them on
 * request. Enum.Parse accepts a name or a numeric value for MARQUEE_ID and throws on anything
 * else. A repeated ID is logged and not assigned to the row, and only rows whose ID differs from
 * None are stored.
 */
using System;
using System.IO;
using System.Xml;
using Zenlebex.Framework.Logging;
using Zenlebex.Framework.SyncEntityFramework;
using Zenlebex.Framework;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	public class MarqueeAttributeData : BaseData<MarqueeTypes, MarqueeAttributeData>
	{
		#region Variable
		private MarqueeTypes _marqueeID;
		public MarqueeTypes MarqueeID {
			get { return _marqueeID; }
			private set { _marqueeID = value; }
		}

		private int _priority;
		public int Priority {
			get { return _priority; }
			private set { _priority = value; }
		}

		private string _description;
		public string Description {
			get { return _description; }
			private set { _description = value; }
		}
		#endregion

		protected override void FileParser(Stream streamData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			foreach (XmlNode node in root.ChildNodes) {
				MarqueeAttributeData data = new MarqueeAttributeData();
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
						case "MARQUEE_ID":
							MarqueeTypes type = (MarqueeTypes)Enum.Parse(typeof(MarqueeTypes), child_node.InnerText);
							if (Data.ContainsKey(type)) {
								CommonLogger.Error("BulletAttributeData have the same key. ID: " + type);
							}
							else {
								data.MarqueeID = type;
							}
							break;
						case "PRIORITY":
							data.Priority = int.Parse(child_node.InnerText);
							break;
						case "DESCRIPTION":
							data.Description = child_node.InnerText;
							break;
						default:
							break;
					}
				}
				if (data.MarqueeID != MarqueeTypes.None) {
					Data.Add(data.MarqueeID, data);
				}				
			}
		}

		/// <summary>
		/// Uses the type's Description as a string.Format template with a fixed number of
		/// arguments: two for Mission and Boss, three for Item, Equip, Character, Strengthen and
		/// Evolution, one for Event, and none for the two maintenance types. Any other type yields
		/// an empty string. Passing fewer params than that count throws IndexOutOfRangeException,
		/// and extra ones are ignored. A template naming a placeholder past the arguments given
		/// makes string.Format throw FormatException.
		/// </summary>
		public static string GetMarqueeMessage(MarqueeTypes type, params string[] param)
		{
			string result = "";
			switch (type)
			{
			case MarqueeTypes.Mission:
				result = string.Format(Data[MarqueeTypes.Mission].Description, param[0], param[1]);
				break;
			case MarqueeTypes.Item:
				result = string.Format(Data[MarqueeTypes.Item].Description, param[0], param[1], param[2]);
				break;
			case MarqueeTypes.Equip:
				result = string.Format(Data[MarqueeTypes.Equip].Description, param[0], param[1], param[2]);
				break;
			case MarqueeTypes.Character:
				result = string.Format(Data[MarqueeTypes.Character].Description, param[0], param[1], param[2]);
				break;
			case MarqueeTypes.Strengthen:
				result = string.Format(Data[MarqueeTypes.Strengthen].Description, param[0], param[1], param[2]);
				break;
			case MarqueeTypes.Evolution:
				result = string.Format(Data[MarqueeTypes.Evolution].Description, param[0], param[1], param[2] );
				break;
			case MarqueeTypes.Boss:
				result = string.Format(Data[MarqueeTypes.Boss].Description, param[0], param[1]);
				break;
			case MarqueeTypes.Event:
				result = string.Format(Data[MarqueeTypes.Event].Description, param[0]);
				break;
			case MarqueeTypes.RegularMaintenance:
				result = Data[MarqueeTypes.RegularMaintenance].Description;
				break;
			case MarqueeTypes.EmergencyMaintenance:
				result = Data[MarqueeTypes.EmergencyMaintenance].Description;
				break;
			}
			return result;
		}
	}
}
