/*
 * A per-level progress record written as a fixed 29-byte block: three ints, a bool and two 8-byte
 * tick counts.
 */
using UnityEngine;
using System;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Common {
	public struct InfChlLevelInfoData : ICustomSerialize<InfChlLevelInfoData> {
		/// <summary>
		/// 4 + 4 + 4 (LevelID, Count, Wave) + 1 (Cleared) + 8 + 8 (BestTime and FirstFinishTime
		/// ticks) = 29.
		/// </summary>
		private const int DATA_SIZE = 29;
		
		public int LevelID;
		public int Count;
		public int Wave;
		public bool Cleared;
		public TimeSpan BestTime;
		public DateTime FirstFinishTime;
		
		#region Serialize & Deserialize
		public void Serialize(InfChlLevelInfoData v, ref byte[] dest) {
			// The stream wraps dest and cannot grow, so dest needs at least 29 bytes.
			System.IO.MemoryStream stream = new System.IO.MemoryStream (dest);
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter (stream);
			
			writer.Write (v.LevelID);
			writer.Write (v.Count);
			writer.Write (v.Wave);
			writer.Write (v.Cleared);
			writer.Write (v.BestTime.Ticks);
			// Only ticks are stored, so FirstFinishTime reads back with Unspecified kind.
			writer.Write (v.FirstFinishTime.Ticks);
			
			writer.Close();
		}
		public void Deserialize(byte[] src, ref InfChlLevelInfoData v) {
			System.IO.MemoryStream stream = new System.IO.MemoryStream (src);
			System.IO.BinaryReader reader = new System.IO.BinaryReader (stream);
			
			v.LevelID = reader.ReadInt32 ();
			v.Count = reader.ReadInt32 ();
			v.Wave = reader.ReadInt32 ();
			v.Cleared = reader.ReadBoolean ();
			v.BestTime = new TimeSpan( reader.ReadInt64 ());
			v.FirstFinishTime = new DateTime( reader.ReadInt64 ());
			
			reader.Close();
		}
		
		public int Size () {
			return DATA_SIZE;
		}
		#endregion
	}
}
