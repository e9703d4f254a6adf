/*
 * A friend-list record, serialized field by field with BinaryWriter into an array the caller
 * sizes. Size gives the length that array needs, which varies with the nickname and the nested
 * CharInfoData.
 */
using System;
using System.IO;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Common {
	public struct FriendInfoData : ICustomSerialize<FriendInfoData> {
		/// <summary>
		/// The fixed part is FriendID 8, three DateTime values at 8 each, two bools at 1 each,
		/// LastTimeToNow 8, PvPRating 8, PVPRank 8, WBRating 4 and WBRank 4, for 66 in total.
		/// </summary>
		private const int MIN_DATA_SIZE = 66;
		
		public ulong FriendID;
		public DateTime LastActiveTime;
		public bool IsAccepted;
		public bool IsFromFriend;
		public DateTime LastAssistTime;
		public TimeSpan LastTimeToNow;
		public DateTime LastPresentTime;
		public string Nickname;
		public CharInfoData CharData;
		public ulong PvPRating;
		public ulong PVPRank;
		public uint WBRating;
		public int WBRank;
		
		#region Serialize & Deserialize
		public void Serialize(FriendInfoData v, ref byte[] dest) {
			MemoryStream stream = new MemoryStream (dest);
			BinaryWriter writer = new BinaryWriter (stream);
			
			writer.Write (v.FriendID);
			// LastActiveTime and LastAssistTime use ToBinary, which keeps their Kind.
			// LastPresentTime is stored as raw ticks and reads back with Unspecified kind.
			writer.Write (v.LastActiveTime.ToBinary ());
			writer.Write (v.IsAccepted);
			writer.Write (v.IsFromFriend);
			writer.Write (v.LastAssistTime.ToBinary ());
			writer.Write (v.LastTimeToNow.Ticks);
			writer.Write (v.LastPresentTime.Ticks);
			// A null Nickname is written as an empty string.
			SerialString.Write (ref writer, v.Nickname ?? "");
			CustomSerializer<CharInfoData>.Write (ref writer, v.CharData);
			writer.Write (v.PvPRating);
			writer.Write (v.PVPRank);
			writer.Write (v.WBRating);
			// Deserialize must read these fields in exactly this order and width.
			writer.Write (v.WBRank);

			writer.Close();
		}
		public void Deserialize(byte[] src, ref FriendInfoData v) {
			MemoryStream stream = new MemoryStream (src);
			BinaryReader reader = new BinaryReader (stream);

			v.FriendID = reader.ReadUInt64();
			v.LastActiveTime = DateTime.FromBinary (reader.ReadInt64());
			v.IsAccepted = reader.ReadBoolean ();
			v.IsFromFriend = reader.ReadBoolean ();
			v.LastAssistTime = DateTime.FromBinary (reader.ReadInt64 ());
			v.LastTimeToNow = new TimeSpan (reader.ReadInt64 ());
			v.LastPresentTime = new DateTime (reader.ReadInt64 ());
			v.Nickname = SerialString.Read (ref reader);
			v.CharData = CustomSerializer< CharInfoData >.Read (ref reader);
			v.PvPRating = reader.ReadUInt64();
			v.PVPRank = reader.ReadUInt64();
			v.WBRating=reader.ReadUInt32();
			v.WBRank = reader.ReadInt32();

			reader.Close();
		}

		public int Size () {
			// Size measures this instance's Nickname and CharData, not the v passed to Serialize,
			// so size the buffer from the same value that gets written.
			return (MIN_DATA_SIZE
			        + SerialString.GetByteCount(Nickname ?? "")
			        + CustomSerializer< CharInfoData >.Size(CharData)
			        );
		}
		#endregion
		
		public override string ToString () {
			return "FriendInfoData {" +
			"FriendID=" + FriendID + "," +
			"LastActiveTime=" + LastActiveTime + "," +
			"IsAccepted=" + IsAccepted + "," +
			"IsFromFriend=" + IsFromFriend + "," +
			"LastAssistTime=" + LastAssistTime + "," +
			"Nickname=" + (Nickname ?? "(null)") + "," +
			"PvPRating=" + PvPRating + "," +
			"PvPRank=" + PVPRank + "," +
			"WBRating=" + WBRating + "," +
			"WBRank=" + WBRank + "}";
		}
	}
}
