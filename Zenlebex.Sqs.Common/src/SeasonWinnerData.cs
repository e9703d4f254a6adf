/*
 * A record for a player who won a season slot: two 8-byte values followed by the nickname, written
 * through SerialString.
 */
using UnityEngine;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Common {
	/// <summary>
	/// 賽季資格獲得玩家資料
	/// </summary>
	public struct SeasonWinnerData : ICustomSerialize<SeasonWinnerData> {
		/// <summary>
		/// MemberID 8 + Rating 8. Size adds the nickname's encoded byte count from SerialString.
		/// </summary>
		private const int MIN_DATA_SIZE = 16;

		public ulong MemberID;
		public ulong Rating;
		public string NickName;

		#region Serialize & Deserialize
		public void Serialize(SeasonWinnerData v, ref byte[] dest) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream (dest);
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter (stream);

			writer.Write (v.MemberID);
			writer.Write (v.Rating);
			// A null NickName is written as an empty string, which matches how Size counts it.
			SerialString.Write (ref writer, v.NickName ?? "");

			writer.Close();
		}
		public void Deserialize(byte[] src, ref SeasonWinnerData v) {
            System.IO.MemoryStream stream = new System.IO.MemoryStream (src);
			System.IO.BinaryReader reader = new System.IO.BinaryReader (stream);
			
			v.MemberID = reader.ReadUInt64 ();
			v.Rating = reader.ReadUInt64 ();
			v.NickName = SerialString.Read (ref reader);

			reader.Close();
		}

		public int Size () {
			// Reads this instance's NickName, so call it on the same value that is being
			// serialized.
			return MIN_DATA_SIZE + SerialString.GetByteCount(NickName ?? "");
		}
		#endregion
	}
}
