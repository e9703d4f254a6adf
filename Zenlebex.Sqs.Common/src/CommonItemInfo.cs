/*
 * Fixed-size binary records for loot, known equipment and known items. Each implements
 * ICustomSerialize, so it can be written into a byte array and read back. Serialize and
 * Deserialize use the same field order through BinaryWriter and BinaryReader, and Size reports how
 * many bytes the array must hold.
 */
using UnityEngine;
using System;
using Zenlebex.Sqs.Common.Class;

namespace Zenlebex.Sqs.Common {
	/// <summary>
	/// 戰利品資料
	/// </summary>
	public struct LootInfoData : ICustomSerialize<LootInfoData> {
		/// <summary>
		/// 8 (UID) + 4 (TypeID) + 4 (Type as int) + 4 (Quantity) = 20 bytes.
		/// </summary>
		private const int DATA_SIZE = 20;
		
		public ulong UID;
		public uint TypeID;
		public ItemType Type;
		public int Quantity;
		public int AttrID;	// 用來取得卡牌亮光效果的屬性ID
		public bool BeCamouflage;	//是否被偽裝，是的話，與人物無互動

		#region Serialize & Deserialize
		public void Serialize(LootInfoData v, ref byte[] dest) {
			// A MemoryStream built over dest cannot grow, so if dest is shorter than Size() the
			// writes throw.
			System.IO.MemoryStream stream = new System.IO.MemoryStream (dest);
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter (stream);

			// Only UID, TypeID, Type and Quantity are written. AttrID and BeCamouflage are not in
			// the bytes, and Deserialize leaves them as they were in v.
			writer.Write (v.UID);
			writer.Write (v.TypeID);
			writer.Write ((int) v.Type);
			writer.Write (v.Quantity);

			writer.Close();
		}
		public void Deserialize(byte[] src, ref LootInfoData v) {
			System.IO.MemoryStream stream = new System.IO.MemoryStream (src);
			System.IO.BinaryReader reader = new System.IO.BinaryReader (stream);

			v.UID = reader.ReadUInt64 ();
			v.TypeID = reader.ReadUInt32 ();
			// The enum is stored as its int value, so renumbering ItemType changes what stored
			// bytes decode to.
			v.Type = (ItemType) reader.ReadInt32 ();
			v.Quantity = reader.ReadInt32 ();

			reader.Close();
		}

		public int Size () {
			return DATA_SIZE;
		}
		#endregion

	}
	
	/// <summary>
	/// 已知裝備
	/// </summary>
	public struct EquipInfoData : ICustomSerialize<EquipInfoData> {
		/// <summary>
		/// 8 (EquipID) + 4 (EquipTypeID) + 8 (OwnerCharID) = 20 bytes.
		/// </summary>
		private const int DATA_SIZE = 20;
		
		public ulong EquipID;
		public uint EquipTypeID;
		public ulong OwnerCharID;
		
		#region Serialize & Deserialize
		public void Serialize(EquipInfoData v, ref byte[] dest) {
			System.IO.MemoryStream stream = new System.IO.MemoryStream (dest);
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter (stream);

			writer.Write (v.EquipID);
			writer.Write (v.EquipTypeID);
			writer.Write (v.OwnerCharID);

			writer.Close();
		}
		public void Deserialize(byte[] src, ref EquipInfoData v) {
			System.IO.MemoryStream stream = new System.IO.MemoryStream (src);
			System.IO.BinaryReader reader = new System.IO.BinaryReader (stream);

			v.EquipID = reader.ReadUInt64 ();
			v.EquipTypeID = reader.ReadUInt32 ();
			v.OwnerCharID = reader.ReadUInt64 ();

			reader.Close();
		}

		public int Size () {
			return DATA_SIZE;
		}
		#endregion
	}
	
	/// <summary>
	/// 已知道具
	/// </summary>
	public struct ItemInfoData : ICustomSerialize<ItemInfoData> {
		/// <summary>
		/// 8 (ItemID) + 4 (ItemTypeID) = 12 bytes.
		/// </summary>
		private const int DATA_SIZE = 12;
		
		public ulong ItemID;
		public uint ItemTypeID;
		
		#region Serialize & Deserialize
		public void Serialize(ItemInfoData v, ref byte[] dest) {
			System.IO.MemoryStream stream = new System.IO.MemoryStream (dest);
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter (stream);
			
			writer.Write (v.ItemID);
			writer.Write (v.ItemTypeID);

			writer.Close();
		}
		public void Deserialize(byte[] src, ref ItemInfoData v) {
			System.IO.MemoryStream stream = new System.IO.MemoryStream (src);
			System.IO.BinaryReader reader = new System.IO.BinaryReader (stream);

			v.ItemID = reader.ReadUInt64 ();
			v.ItemTypeID = reader.ReadUInt32 ();

			reader.Close();
		}

		public int Size () {
			return DATA_SIZE;
		}
		#endregion
	}

}
