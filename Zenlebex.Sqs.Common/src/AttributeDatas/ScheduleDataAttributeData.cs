using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Zenlebex.Framework;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	//排程的屬性
	public class ScheduleDataAttributeData : BaseData<int, ScheduleDataAttributeData>
	{
		#region Variable
		//排程ID
		private int _scheduleID;
		public int ScheduleID {
			get { return _scheduleID; }
			private set { _scheduleID = value; }
		}

		//目標的種類
		private TargetTypes _targetType;
		public TargetTypes TargetType {
			get { return _targetType; }
			private set { _targetType = value; }
		}

		//目標ID (TargetType為Function時是FunctionAttributeData的ID)
		private int _targetID;
		public int TargetID {
			get { return _targetID; }
			private set { _targetID = value; }
		}

		//開始時間
		private DateTime _startTime;
		public DateTime StartTime {
			get { return _startTime; }
			private set { _startTime = value; }
		}

		//結束時間
		private DateTime _endTime;
		public DateTime EndTime {
			get { return _endTime; }
			private set { _endTime = value; }
		}
		#endregion

		protected override void FileParser(Stream streamData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			foreach (XmlNode node in root.ChildNodes) {
				ScheduleDataAttributeData data = new ScheduleDataAttributeData();
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
						case "ID":
							int id = int.Parse(child_node.InnerText);
							if (Data.ContainsKey(id)) {
								CommonLogger.Error("ScheduleDataAttributeData have the same key. scheduleID: " + id);
							}
							else {
								data.ScheduleID = id;
							}
							break;
						case "TARGET_TYPE":
							data.TargetType = (TargetTypes)int.Parse(child_node.InnerText);
							break;
						case "TARGET_ID":
							data.TargetID = int.Parse(child_node.InnerText);
							break;
						case "START_TIME":
							data.StartTime = DateTime.Parse(child_node.InnerText);
							break;
						case "END_TIME":
							data.EndTime = DateTime.Parse(child_node.InnerText);
							break;
						default:
							break;
					}
				}
				// Rows without a positive ID, and later copies of an ID, are not stored.
				if (data.ScheduleID > 0) {
					Data.Add(data.ScheduleID, data);
				}
			}
		}

		/// <summary>
		/// The rows of targetType that run at now (StartTime <= now < EndTime) and whose target
		/// function's Type is one of functionTypes. A row whose TargetID is not in
		/// FunctionAttributeData is left out. True when at least one row is found.
		/// </summary>
		public static bool TryGetSatisfy(DateTime now, TargetTypes targetType, FunctionAttributeData.FunctionTypes[] functionTypes, out List<ScheduleDataAttributeData> result)
		{
			result = new List<ScheduleDataAttributeData>();
			foreach (ScheduleDataAttributeData data in Data.Values) {
				if (data.TargetType != targetType || now < data.StartTime || now >= data.EndTime) {
					continue;
				}
				FunctionAttributeData function;
				if (!FunctionAttributeData.Data.TryGetValue(data.TargetID, out function)) {
					continue;
				}
				if (Array.IndexOf(functionTypes, function.Type) >= 0) {
					result.Add(data);
				}
			}
			return result.Count > 0;
		}
	}
}
