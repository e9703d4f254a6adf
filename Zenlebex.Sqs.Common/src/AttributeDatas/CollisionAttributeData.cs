/*
 * Loads the collision table from XML into Data, keyed by a byte collision type, and keeps each
 * row's COLLISION_PARAM2 radius.
 */
using System.IO;
using System.Xml;
using Zenlebex.Framework;
using Zenlebex.Framework.Logging;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	/// <summary>
	/// The collision table, keyed by an actor's CollisionType.
	/// </summary>
	public class CollisionAttributeData : BaseData<byte, CollisionAttributeData>
	{
		#region Variable
		//碰撞半徑, 追擊目標時的停止距離由雙方相加
		private float _collisionParam2;
		public float CollisionParam2 {
			get { return _collisionParam2; }
			private set { _collisionParam2 = value; }
		}
		#endregion

		protected override void FileParser(Stream streamData)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			foreach (XmlNode node in root.ChildNodes) {
				CollisionAttributeData data = new CollisionAttributeData();
				// Type 0 can never be stored, because 0 is also the not-set value the check below
				// rejects.
				byte collisionType = 0;
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
						case "ID":
							// byte.Parse throws for text outside 0 to 255, so every type in the
							// file must fit in a byte.
							byte id = byte.Parse(child_node.InnerText);
							if (Data.ContainsKey(id)) {
								CommonLogger.Error("CollisionAttributeData have the same key. ID: " + id);
							}
							else {
								collisionType = id;
							}
							break;
						case "COLLISION_PARAM2":
							// A row without COLLISION_PARAM2 keeps a radius of 0.
							data.CollisionParam2 = float.Parse(child_node.InnerText);
							break;
						default:
							break;
					}
				}
				// Rows without a positive ID, or repeating an earlier one, are not stored.
				if (collisionType > 0) {
					Data.Add(collisionType, data);
				}
			}
		}
	}
}
