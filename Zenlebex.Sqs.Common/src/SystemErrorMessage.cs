using System;
using System.IO;
using System.Xml;
using Zenlebex.Framework;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common
{
	/// <summary>
	/// The server's error message templates, one row per SystemError code. A template is a
	/// string.Format text whose arguments are sent along with the code.
	/// </summary>
	public class SystemErrorMessage : BaseData<SystemError, SystemErrorMessage>
	{
		#region Variable
		private SystemError _errorCode;
		public SystemError ErrorCode {
			get { return _errorCode; }
			private set { _errorCode = value; }
		}

		private string _message;
		public string Message {
			get { return _message; }
			private set { _message = value; }
		}
		#endregion

		protected override void FileParser(Stream streamData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			foreach (XmlNode node in root.ChildNodes) {
				SystemErrorMessage data = new SystemErrorMessage();
				bool isNewCode = false;
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
						case "ID":
							// The enum declares no members: the codes are the numbers in this column.
							SystemError code = (SystemError)int.Parse(child_node.InnerText);
							if (Data.ContainsKey(code)) {
								CommonLogger.Error("SystemErrorMessage have the same key. ID: " + (int)code);
							}
							else {
								data.ErrorCode = code;
								isNewCode = true;
							}
							break;
						case "MESSAGE":
							data.Message = child_node.InnerText;
							break;
						default:
							break;
					}
				}
				if (isNewCode) {
					Data.Add(data.ErrorCode, data);
				}
			}
		}

		/// <summary>
		/// Finds the message template of a code. Returns false, with msg null, when the table has
		/// no row for it.
		/// </summary>
		public static bool TryGetServerErrorMsg(SystemError code, out string msg)
		{
			SystemErrorMessage data;
			if (Data.TryGetValue(code, out data)) {
				msg = data.Message;
				return true;
			}
			msg = null;
			return false;
		}
	}
}
