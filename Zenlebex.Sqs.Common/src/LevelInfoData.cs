/*
 * Holds one level's record and converts it to and from a fixed 24-byte little-endian buffer
 * through ICustomSerialize, storing both times as raw ticks.
 */
using UnityEngine;
using System;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Common {
	public struct LevelInfoData : ICustomSerialize<LevelInfoData> {
		/// <summary>
		/// 4 (LevelID) + 8 (BestTime ticks) + 8 (FirstFinishTime ticks) + 4 (Count) = 24.
		/// </summary>
		private const int DATA_SIZE = 24;
		
		public int LevelID;
		public TimeSpan BestTime;
		public DateTime FirstFinishTime;
		public int Count;
		
		#region Serialize & Deserialize
		/// <summary>
		/// The value written is v, not this. dest is written in place and cannot grow, so it must
		/// already hold at least Size() bytes or the write throws.
		/// </summary>
		public void Serialize(LevelInfoData v, ref byte[] dest) {
			System.IO.MemoryStream stream = new System.IO.MemoryStream (dest);
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter (stream);

			// Deserialize must read in this same order, with the int Count last after the two
			// 8-byte times.
			writer.Write (v.LevelID);
			writer.Write (v.BestTime.Ticks);
			writer.Write (v.FirstFinishTime.Ticks);
			writer.Write (v.Count);
			
			writer.Close();
		}
		public void Deserialize(byte[] src, ref LevelInfoData v) {
			System.IO.MemoryStream stream = new System.IO.MemoryStream (src);
			System.IO.BinaryReader reader = new System.IO.BinaryReader (stream);
			
			v.LevelID = reader.ReadInt32 ();
			// Ticks restore both times exactly, but DateTime.Kind is not stored, so
			// FirstFinishTime always comes back as Unspecified.
			v.BestTime = new TimeSpan( reader.ReadInt64 ());
			v.FirstFinishTime = new DateTime( reader.ReadInt64 ());
			v.Count = reader.ReadInt32 ();
			
			reader.Close();
		}
		
		public int Size () {
			return DATA_SIZE;
		}
		#endregion
	}
}
