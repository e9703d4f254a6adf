/*
 * Defines how the game's custom network types are turned into bytes and back, and hands that list
 * to a Photon registration routine. CustomSerializeUtil builds one table in its constructor, where
 * each entry holds a type, a type code, a serialize delegate and a deserialize delegate. A caller
 * passes either a server-side or a client-side registration delegate, and the table is fed to it
 * entry by entry. Most data structs write their fields in a fixed order with BinaryWriter into a
 * buffer the caller supplies, read them back in the same order with BinaryReader, and report the
 * buffer length they need through Size. CharBookInfoTable instead serializes itself through static
 * methods that allocate their own array. A change to any struct's field order must be made
 * identically in its Serialize, Deserialize and Size, because both ends read the stream by
 * position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ExitGames.Client.Photon;

namespace Zenlebex.Sqs.Common
{
	/// <summary>
	/// Holds the registration table. Instance returns the object the static constructor creates.
	/// The constructor is public, though, so any extra instance builds its own copy of the table.
	/// </summary>
	public class CustomSerializeUtil
	{
		//自定义类型注册方法的类型定义
		public delegate bool ServerRegisterTypeDef(Type customType, byte typeCode, Func<System.Object, byte[]> serializeFunction, Func<byte[], System.Object> deserializeFunction);

		//自定义类型注册方法的类型定义
		public delegate bool ClientRegisterTypeDef(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor);

		/// <summary>
		/// Set once by the static constructor and not reassigned anywhere in this class.
		/// </summary>
		private static CustomSerializeUtil _instance;
		
		/// <summary>
		/// Runs once, before the first access to any static member, so Instance is already non-null
		/// when it is read.
		/// </summary>
		static CustomSerializeUtil()
		{
			_instance = new CustomSerializeUtil();
		}

		public static CustomSerializeUtil Instance
		{
			get{ return _instance; }
		}

		/// <summary>
		/// One row of the table. Serialize and Deserialize wrap the stored delegates so they can be
		/// passed where Func&lt;object, byte[]&gt; and Func&lt;byte[], object&gt; are expected,
		/// which the server registration delegate requires. The client path uses the stored
		/// delegates directly.
		/// </summary>
		public struct RegParamStruct
		{
			public System.Type _customType;
			public byte _typeCode;
			public SerializeMethod _serializeFunction;
			public DeserializeMethod _deserializeFunction;
			
			public RegParamStruct(System.Type customType, byte typeCode, SerializeMethod serializeFunction, DeserializeMethod deserializeFunction)
			{
				_customType = customType;
				_typeCode = typeCode;
				_serializeFunction = serializeFunction;
				_deserializeFunction = deserializeFunction;
			}
			
			public byte[] Serialize(System.Object src)
			{
				return _serializeFunction(src);
			}

			public System.Object Deserialize(byte[] src)
			{
				return _deserializeFunction(src);
			}
		}

		//各注解是参考的WIKI
		private RegParamStruct[] _regParams;

		/// <summary>
		/// Each row pairs a CLR type with its CustomTypeCode byte, and client and server must agree
		/// on these codes because the byte identifies the type on the wire. Unity vectors, Guid,
		/// DateTime, TimeSpan and the unsigned integers use hand-written CustomTypeSerializer
		/// methods. CharBookInfoTable uses its own static pair, and the other structs go through
		/// the generic CustomSerializer&lt;T&gt;.
		/// </summary>
		public CustomSerializeUtil()
		{
			//保证各个自定义类型间没有继承关系，或者继承关系会引发SerializeMethod和DeserializeMethod需要的参数不一致的问题
			_regParams = new RegParamStruct[]
			{
				new RegParamStruct(typeof(Vector2), (byte)CustomTypeCode.Vector2, CustomTypeSerializer.SerializeVector2, CustomTypeSerializer.DeserializeVector2),
				new RegParamStruct(typeof(Vector3), (byte)CustomTypeCode.Vector3, CustomTypeSerializer.SerializeVector3, CustomTypeSerializer.DeserializeVector3),
				new RegParamStruct(typeof(Vector4), (byte)CustomTypeCode.Vector4, CustomTypeSerializer.SerializeVector4, CustomTypeSerializer.DeserializeVector4),
				new RegParamStruct(typeof(Guid), (byte)CustomTypeCode.Guid, CustomTypeSerializer.SerializeGuid, CustomTypeSerializer.DeserializeGuid),
				new RegParamStruct(typeof(DateTime), (byte)CustomTypeCode.DateTime, CustomTypeSerializer.SerializeDateTime, CustomTypeSerializer.DeserializeDateTime),
				new RegParamStruct(typeof(TimeSpan), (byte)CustomTypeCode.TimeSpan, CustomTypeSerializer.SerializeTimeSpan, CustomTypeSerializer.DeserializeTimeSpan),
				new RegParamStruct(typeof(UInt64), (byte)CustomTypeCode.Ulong, CustomTypeSerializer.SerializeUlong, CustomTypeSerializer.DeserializeUlong),
				new RegParamStruct(typeof(UInt32), (byte)CustomTypeCode.Uint, CustomTypeSerializer.SerializeUint, CustomTypeSerializer.DeserializeUint),
				new RegParamStruct(typeof(ushort), (byte)CustomTypeCode.Ushort, CustomTypeSerializer.SerializeUshort, CustomTypeSerializer.DeserializeUshort),

				new RegParamStruct(typeof(CharBookInfoTable), (byte)CustomTypeCode.CharBookInfoTable, 
					CharBookInfoTable.Serialize, CharBookInfoTable.Deserialize),
				new RegParamStruct(typeof(CharInfoData), (byte)CustomTypeCode.CharInfoData, 
					CustomSerializer<CharInfoData>.Serialize, CustomSerializer<CharInfoData>.Deserialize),
				new RegParamStruct(typeof(LevelInfoData), (byte)CustomTypeCode.LevelInfoData,
					CustomSerializer<LevelInfoData>.Serialize, CustomSerializer<LevelInfoData>.Deserialize),
				new RegParamStruct(typeof(ItemInfoData), (byte)CustomTypeCode.ItemInfoData, 
					CustomSerializer<ItemInfoData>.Serialize, CustomSerializer<ItemInfoData>.Deserialize),
				new RegParamStruct(typeof(LootInfoData), (byte)CustomTypeCode.LootInfoData, 
					CustomSerializer<LootInfoData>.Serialize, CustomSerializer<LootInfoData>.Deserialize),
				new RegParamStruct(typeof(RecommendPlayerInfoData), (byte)CustomTypeCode.RecommandPlayerInfoData, 
					CustomSerializer<RecommendPlayerInfoData>.Serialize, CustomSerializer<RecommendPlayerInfoData>.Deserialize),
				new RegParamStruct(typeof(FriendInfoData), (byte)CustomTypeCode.FriendInfoData, 
					CustomSerializer<FriendInfoData>.Serialize, CustomSerializer<FriendInfoData>.Deserialize),
				new RegParamStruct(typeof(CustomDateTime), (byte)CustomTypeCode.CustomDateTime, 
					CustomSerializer<CustomDateTime>.Serialize, CustomSerializer<CustomDateTime>.Deserialize),
				new RegParamStruct(typeof(PvPInfoData), (byte)CustomTypeCode.PvPInfoData,
					CustomSerializer<PvPInfoData>.Serialize, CustomSerializer<PvPInfoData>.Deserialize),
				new RegParamStruct(typeof(PvPRecordData), (byte)CustomTypeCode.PvPRecord,
					CustomSerializer<PvPRecordData>.Serialize, CustomSerializer<PvPRecordData>.Deserialize),
				new RegParamStruct(typeof(SeasonWinnerData), (byte)CustomTypeCode.PvPSeasonData,
					CustomSerializer<SeasonWinnerData>.Serialize, CustomSerializer<SeasonWinnerData>.Deserialize),
				new RegParamStruct(typeof(MailItemData), (byte)CustomTypeCode.MailItemData,
					CustomSerializer<MailItemData>.Serialize, CustomSerializer<MailItemData>.Deserialize),
				new RegParamStruct(typeof(InfChlLevelInfoData), (byte)CustomTypeCode.InfChlLevelInfoData,
					CustomSerializer<InfChlLevelInfoData>.Serialize, CustomSerializer<InfChlLevelInfoData>.Deserialize),
				new RegParamStruct(typeof(EquipInfoData), (byte)CustomTypeCode.EquipInfoData,
					CustomSerializer<EquipInfoData>.Serialize, CustomSerializer<EquipInfoData>.Deserialize),

				new RegParamStruct(typeof(WBInfoData), (byte)CustomTypeCode.WBInfoData, 
					CustomSerializer<WBInfoData>.Serialize, CustomSerializer<WBInfoData>.Deserialize),
				new RegParamStruct(typeof(WBPlayerInfoData), (byte)CustomTypeCode.WBPlayerInfoData, 
					CustomSerializer<WBPlayerInfoData>.Serialize, CustomSerializer<WBPlayerInfoData>.Deserialize),
				new RegParamStruct(typeof(MallDayLimitedData), (byte)CustomTypeCode.MallDayLimitedData, 
					CustomSerializer<MallDayLimitedData>.Serialize, CustomSerializer<MallDayLimitedData>.Deserialize),
				new RegParamStruct(typeof(MissionConditionData), (byte)CustomTypeCode.MissionConditionData,
					CustomSerializer<MissionConditionData>.Serialize, CustomSerializer<MissionConditionData>.Deserialize),
				new RegParamStruct(typeof(MissionData), (byte)CustomTypeCode.MissionData,
					CustomSerializer<MissionData>.Serialize, CustomSerializer<MissionData>.Deserialize),
				new RegParamStruct(typeof(MemberInfoData), (byte)CustomTypeCode.MemberInfoData,
					CustomSerializer<MemberInfoData>.Serialize, CustomSerializer<MemberInfoData>.Deserialize),

				new RegParamStruct(typeof(BillingData), (byte)CustomTypeCode.BillingData,
					CustomSerializer<BillingData>.Serialize, CustomSerializer<BillingData>.Deserialize),
				new RegParamStruct(typeof(ConfirmMsgData), (byte)CustomTypeCode.ConfirmMsgData,
					CustomSerializer<ConfirmMsgData>.Serialize, CustomSerializer<ConfirmMsgData>.Deserialize),
			};
		}

		// Server下有效
		public void RegisterSerializeDataServer(ServerRegisterTypeDef serverRegFunc)
		{
			// Walks the table in declaration order. The bool the registration delegate returns is
			// discarded, so a rejected entry does not stop the ones after it.
			for (int i = 0 ; i < _regParams.Length ; i ++)
			{
				// Passes the struct's wrapper methods. Binding an instance method of a struct
				// element creates a delegate over a boxed copy of that element, so later writes to
				// _regParams do not reach delegates already registered.
				serverRegFunc(_regParams[i]._customType, _regParams[i]._typeCode,
					_regParams[i].Serialize, _regParams[i].Deserialize);
			}
		}

		// Client下有效
		public void RegisterSerializeDataClient(ClientRegisterTypeDef clientRegFunc)
		{
			for (int i = 0 ; i < _regParams.Length ; i ++)
			{
				// The client delegate type takes Photon's SerializeMethod and DeserializeMethod,
				// so the stored delegates are passed as they are, with no wrapper.
				clientRegFunc(_regParams[i]._customType, _regParams[i]._typeCode,
				              _regParams[i]._serializeFunction, _regParams[i]._deserializeFunction);
			}
		}
	}

	/// <summary>
	/// Fixed-length record: one int for the enum, three ints and three ulongs, giving 4 + 12 + 24 =
	/// 40 bytes. DATA_SIZE must equal that sum for Size to match what Serialize writes.
	/// </summary>
	public struct ConfirmMsgData : ICustomSerialize<ConfirmMsgData>
	{
		public ConfirmMessageEnum Type;
		public int ParamInt0;
		public int ParamInt1;
		public int ParamInt2;

		public ulong ParamUlong0;
		public ulong ParamUlong1;
		public ulong ParamUlong2;

		private const int DATA_SIZE = 40;
		
		//byte[]传来时，需要new byte[Size]
		public void Serialize(ConfirmMsgData src, ref byte[] dest)
		{
			// A MemoryStream over an existing array is fixed-size and cannot grow, so dest must
			// already hold at least Size() bytes. A shorter array makes a write throw
			// NotSupportedException, and a longer one keeps its unwritten tail as it was.
			MemoryStream ms = new MemoryStream(dest);
			BinaryWriter writer = new BinaryWriter(ms);
			
			// The enum travels as its int value. Deserialize casts it back with no range check, so
			// an unknown number arrives as an undeclared enum value.
			writer.Write((int)(src.Type));
			writer.Write(src.ParamInt0);
			writer.Write(src.ParamInt1);
			writer.Write(src.ParamInt2);

			writer.Write(src.ParamUlong0);
			writer.Write(src.ParamUlong1);
			writer.Write(src.ParamUlong2);
			// Close also closes the MemoryStream. The bytes are already in dest because the stream
			// writes straight into that array.
			writer.Close();
		}
		
		public void Deserialize(byte[] src, ref ConfirmMsgData dest)
		{
			MemoryStream ms = new MemoryStream(src);
			BinaryReader reader = new BinaryReader(ms);
			// Reads in exactly the write order. A src shorter than 40 bytes makes a read throw
			// EndOfStreamException.
			dest.Type = (ConfirmMessageEnum)reader.ReadInt32();
			dest.ParamInt0 = reader.ReadInt32();
			dest.ParamInt1 = reader.ReadInt32();
			dest.ParamInt2 = reader.ReadInt32();
			dest.ParamUlong0 = reader.ReadUInt64();
			dest.ParamUlong1 = reader.ReadUInt64();
			dest.ParamUlong2 = reader.ReadUInt64();
			reader.Close();
		}
		
		public int Size()
		{
			return DATA_SIZE;
		}
	}

	/// <summary>
	/// Variable-length record. The eight numeric and time fields come first at fixed offsets,
	/// followed by the five strings.
	/// </summary>
	public struct BillingData : ICustomSerialize<BillingData>
	{
		public const int CurrencyAmountMultiplier = 1000000;
		
		public UInt64 TransID;
		public int BillingSource;
		public string OrderID;
		public string CurrencyType;
		public UInt64 CurrencyAmountMicros;
		public string ProductID;
		public UInt32 ItemMallID;
		public UInt64 MallPointAmount;
		public byte PurchaseState;
		public string VerifyData;
		public string PurchaseToken;
		public DateTime CreateTime;
		public DateTime UpdateTime;

		/// <summary>
		/// Fixed part for TransID through UpdateTime: 8 + 4 + 8 + 4 + 8 + 1 + 8 + 8 = 49 bytes.
		/// </summary>
		private const int MIN_DATA_SIZE = 49;

		public void Serialize(BillingData v, ref byte[] dest)
		{
			MemoryStream ms = new MemoryStream(dest);
			BinaryWriter writer = new BinaryWriter(ms);

			// The order on the wire differs from the declaration order. Deserialize mirrors this
			// order, so the two methods must change together.
			writer.Write(v.TransID);
			writer.Write(v.BillingSource);
			writer.Write(v.CurrencyAmountMicros);
			writer.Write(v.ItemMallID);
			writer.Write(v.MallPointAmount);
			writer.Write(v.PurchaseState);
			// Only Ticks is stored, so DateTime.Kind is not carried and the rebuilt values come
			// back with Kind Unspecified.
			writer.Write(v.CreateTime.Ticks);
			writer.Write(v.UpdateTime.Ticks);
			
			// Null strings are written as empty strings, so a null field comes back as "" after a
			// round trip.
			SerialString.Write(ref writer, v.OrderID ?? "");
			SerialString.Write(ref writer, v.CurrencyType ?? "");
			SerialString.Write(ref writer, v.ProductID ?? "");
			SerialString.Write(ref writer, v.VerifyData ?? "");
			SerialString.Write(ref writer, v.PurchaseToken ?? "");

			writer.Close();
		}

		public void Deserialize(byte[] src, ref BillingData v)
		{
			MemoryStream ms = new MemoryStream(src);
			BinaryReader reader = new BinaryReader(ms);

			v.TransID = reader.ReadUInt64();
			v.BillingSource = reader.ReadInt32();
			v.CurrencyAmountMicros = reader.ReadUInt64();
			v.ItemMallID = reader.ReadUInt32();
			v.MallPointAmount = reader.ReadUInt64();
			v.PurchaseState = reader.ReadByte();
			v.CreateTime = new DateTime(reader.ReadInt64());
			v.UpdateTime = new DateTime(reader.ReadInt64());

			v.OrderID = SerialString.Read(ref reader);
			v.CurrencyType = SerialString.Read(ref reader);
			v.ProductID = SerialString.Read(ref reader);
			v.VerifyData = SerialString.Read(ref reader);
			v.PurchaseToken = SerialString.Read(ref reader);

			reader.Close();
		}


		/// <summary>
		/// Size reads this instance's fields, while Serialize takes its value as a parameter, so
		/// Size must be called on the same value that gets serialized. Each string adds what
		/// SerialString.GetByteCount reports, with null counted as empty to match Serialize.
		/// </summary>
		public int Size()
		{
			return MIN_DATA_SIZE 
				+ SerialString.GetByteCount(OrderID ?? "") 
				+ SerialString.GetByteCount(CurrencyType ?? "") 
				+ SerialString.GetByteCount(ProductID ?? "") 
				+ SerialString.GetByteCount(VerifyData ?? "") 
				+ SerialString.GetByteCount(PurchaseToken ?? "");
		}
	}
	
	//--------------------------自定义类型--------------------
	// PVE關卡書
	// 鍵Key是TypeID; 
	// 值Value是bool表示Common和Epic類別
	public class CharBookInfoTable : Dictionary<UInt32, bool>
	{
		//serialize the dictionary
		public static byte[] Serialize(System.Object obj)
		{
			// The cast throws InvalidCastException when obj is any other type. The constructor
			// registers this method only for CharBookInfoTable.
			CharBookInfoTable v = (CharBookInfoTable)obj;
			
			// The argument is only an initial capacity, and this stream can grow, so the 2-byte
			// count is still absorbed. For example, 3 entries start with 15 bytes of capacity and
			// end as 2 + 3 * 5 = 17 bytes.
			MemoryStream ms = new MemoryStream(v.Count * 5); //5=sizeof(UInt32)+sizeof(bool)
			BinaryWriter writer = new BinaryWriter(ms);
			
			// The entry count is written as a 2-byte Int16 and read back with ReadInt16, so the
			// format holds counts up to 32767.
			writer.Write((Int16)v.Count);
			foreach(KeyValuePair<UInt32, bool> item in v)
			{
				writer.Write(item.Key);
				writer.Write(item.Value);
			}
			
			writer.Close();	
			// ToArray still works after Close and returns only the bytes written, not the unused
			// capacity.
			return ms.ToArray();
		}
		
		//deserialize the dictionary
		public static System.Object Deserialize(byte[] source)
		{
			// Builds a new table on every call rather than filling an existing one.
			CharBookInfoTable dct = new CharBookInfoTable();
			MemoryStream ms = new MemoryStream(source);
			BinaryReader reader = new BinaryReader(ms);
			Int16 dctCount = reader.ReadInt16();
			for (Int16 i = 0; i < dctCount; ++i)
			{
				UInt32 key = reader.ReadUInt32();
				bool val = reader.ReadBoolean();
				// Indexer assignment means a repeated key keeps its last value instead of
				// throwing.
				dct[key] = val;
			}
			reader.Close();

			return dct;
		}
	}
	
	/// <summary>
	/// NickName is written between EnhanceExp and DepositValue. DepositValue's offset therefore
	/// depends on the string's encoded length, and it can only be read after the string.
	/// </summary>
	public struct MemberInfoData : ICustomSerialize<MemberInfoData>
	{
		public UInt64 MemberID;
		public UInt64 CharID;
		public UInt32 CharTypeID;
		public UInt64 Exp;
		public UInt64 EnhanceExp;
		public string NickName;
		public UInt64 DepositValue;

		/// <summary>
		/// 44 bytes for the six numeric fields, counting DepositValue, which is written after the
		/// string.
		/// </summary>
		private static int MIN_DATA_SIZE = 8 + 8 + 4 + 8 + 8 + 8;

		public void Serialize(MemberInfoData src, ref byte[] dest)
		{
			MemoryStream ms = new MemoryStream(dest);
			BinaryWriter writer = new BinaryWriter(ms);
			writer.Write(src.MemberID);
			writer.Write(src.CharID);
			writer.Write(src.CharTypeID);
			writer.Write(src.Exp);
			writer.Write(src.EnhanceExp);
			SerialString.Write(ref writer, src.NickName ?? "");
			writer.Write(src.DepositValue);
			writer.Close();
		}
		
		public void Deserialize(byte[] src, ref MemberInfoData dest)
		{
			MemoryStream ms = new MemoryStream(src);
			BinaryReader reader = new BinaryReader(ms);
			dest.MemberID = reader.ReadUInt64();
			dest.CharID = reader.ReadUInt64();
			dest.CharTypeID = reader.ReadUInt32();
			dest.Exp = reader.ReadUInt64();
			dest.EnhanceExp = reader.ReadUInt64();
			dest.NickName = SerialString.Read(ref reader);
			dest.DepositValue = reader.ReadUInt64();
			reader.Close();
		}
		
		public int Size()
		{
			return MIN_DATA_SIZE 
				+ SerialString.GetByteCount(NickName ?? "");
		}
	}
	
	/// <summary>
	/// Fixed part of 4 + 1 + 1 + 8 = 14 bytes, followed by a nested array of MissionConditionData.
	/// Size adds the array length reported by
	/// CustomSerializer&lt;MissionConditionData&gt;.SizeArray.
	/// </summary>
	public struct MissionData : ICustomSerialize<MissionData>
	{
		private static int MIN_DATA_SIZE = 4 + 1 + 1 + 8;
		
		public UInt32 MissionID;
		public bool BeFinished;
		public bool BeGetReward;
		public UInt64 ResetCount;
		public MissionConditionData[] MissionCondiData;
		
		public override string ToString()
		{
			return "("
				+ MissionID
				+ "," 
				+ BeFinished
				+ "," 
				+ BeGetReward
				+ "," 
				+ ResetCount
				+ ",["
				+ CommonUtility.GetArrayString(MissionCondiData)
				+"]"
				+ ")";
		}
		/// <summary>
		/// The nested array is written after every fixed field, so the fixed part keeps known
		/// offsets.
		/// </summary>
		public void Serialize(MissionData src, ref byte[] dest)
		{
			MemoryStream ms = new MemoryStream(dest);
			BinaryWriter writer = new BinaryWriter(ms);
			writer.Write(src.MissionID);
			writer.Write(src.BeFinished);
			writer.Write(src.BeGetReward);
			writer.Write(src.ResetCount);
			
			// ReadArray in Deserialize must sit at the same position in the sequence as this call,
			// or every later read would shift.
			CustomSerializer<MissionConditionData>.WriteArray(ref writer, src.MissionCondiData);

			writer.Close();
		}
		
		public void Deserialize(byte[] src, ref MissionData dest)
		{
			MemoryStream ms = new MemoryStream(src);
			BinaryReader reader = new BinaryReader(ms);
			dest.MissionID = reader.ReadUInt32();
			dest.BeFinished = reader.ReadBoolean();
			dest.BeGetReward = reader.ReadBoolean();
			dest.ResetCount = reader.ReadUInt64();
			dest.MissionCondiData = CustomSerializer<MissionConditionData>.ReadArray(ref reader);
			reader.Close();
		}
		
		public int Size()
		{
			return MIN_DATA_SIZE + CustomSerializer<MissionConditionData>.SizeArray(MissionCondiData);
		}
	}
	
	/// <summary>
	/// Fixed 12-byte record of three 4-byte integers, used as the element type inside MissionData.
	/// </summary>
	public struct MissionConditionData : ICustomSerialize<MissionConditionData>
	{
		private static int DATA_SIZE = 4 + 4 + 4;

		public Int32 ConditionID;
		public UInt32 ConditionValue;
		public UInt32 ConditionCount;
		
		public override string ToString()
		{
			return "(" 
				+ ConditionID
				+ ","
				+ ConditionValue
				+ "," 
				+ ConditionCount
				+ ")";
		}

		public void Serialize(MissionConditionData src, ref byte[] dest)
		{
			MemoryStream ms = new MemoryStream(dest);
			BinaryWriter writer = new BinaryWriter(ms);
			writer.Write(src.ConditionID);
			writer.Write(src.ConditionValue);
			writer.Write(src.ConditionCount);
			writer.Close();
		}
		
		public void Deserialize(byte[] src, ref MissionConditionData dest)
		{
			MemoryStream ms = new MemoryStream(src);
			BinaryReader reader = new BinaryReader(ms);
			dest.ConditionID = reader.ReadInt32();
			dest.ConditionValue = reader.ReadUInt32();
			dest.ConditionCount = reader.ReadUInt32();
			reader.Close();
		}
		
		public int Size()
		{
			return DATA_SIZE;
		}
	}
	
	/// <summary>
	/// Fixed 20-byte record (4 + 4 + 4 + 8). RemainCount and MaxCount are signed ints, so negative
	/// values round-trip unchanged.
	/// </summary>
	public struct MallDayLimitedData : ICustomSerialize<MallDayLimitedData>
	{
		private const int DATA_SIZE = 4 + 4 + 4 + 8;
		
		public UInt32 ItemMallID;
		public Int32 RemainCount;
		public Int32 MaxCount;
		public UInt64 Price;
		
		public void Serialize(MallDayLimitedData src, ref byte[] dest)
		{
			MemoryStream ms = new MemoryStream(dest);
			BinaryWriter writer = new BinaryWriter(ms);

			writer.Write(src.ItemMallID);
			writer.Write(src.RemainCount);
			writer.Write(src.MaxCount);
			writer.Write(src.Price);

			writer.Close();
		}
		
		public void Deserialize(byte[] src, ref MallDayLimitedData dest)
		{
			MemoryStream ms = new MemoryStream(src);
			BinaryReader reader = new BinaryReader(ms);

			dest.ItemMallID = reader.ReadUInt32();
			dest.RemainCount = reader.ReadInt32();
			dest.MaxCount = reader.ReadInt32();
			dest.Price = reader.ReadUInt64();

			reader.Close();
		}
		
		public int Size()
		{
			return DATA_SIZE;
		}
	}
	
	/// <summary>
	/// Fixed 21-byte record (8 + 4 + 4 + 4 + 1). BinaryWriter writes the bool as a single byte.
	/// </summary>
	public struct WBInfoData : ICustomSerialize<WBInfoData>
	{
		public UInt64 RoundID;
		public UInt32 BossTypeID;
		public int LevelIndex;
		public int CurrentHP;
		public bool BeFinished;

		private const int DATA_SIZE = 8 + 4 + 4 + 4 + 1;
		public void Serialize(WBInfoData src, ref byte[] dest)
		{
			MemoryStream ms = new MemoryStream(dest);
			BinaryWriter writer = new BinaryWriter(ms);
			writer.Write(src.RoundID);
			writer.Write(src.BossTypeID);
			writer.Write(src.LevelIndex);
			writer.Write(src.CurrentHP);
			writer.Write(src.BeFinished);
			writer.Close();
		}
		
		public void Deserialize(byte[] src, ref WBInfoData dest)
		{
			MemoryStream ms = new MemoryStream(src);
			BinaryReader reader = new BinaryReader(ms);
			dest.RoundID = reader.ReadUInt64();
			dest.BossTypeID = reader.ReadUInt32();
			dest.LevelIndex = reader.ReadInt32();
			dest.CurrentHP = reader.ReadInt32();
			dest.BeFinished = reader.ReadBoolean();
			reader.Close();
		}
		
		public int Size()
		{
			return DATA_SIZE;
		}
	}
	
	/// <summary>
	/// 25 fixed bytes for RoundID, MemberID, Rank, Rating and BeFinished. Nickname is written
	/// between MemberID and Rank, so the last three fields shift by the string's length.
	/// </summary>
	public struct WBPlayerInfoData : ICustomSerialize<WBPlayerInfoData>
	{
		private static int MIN_DATA_SIZE = 25;
		
		public UInt64 RoundID;
		public UInt64 MemberID;
		public string Nickname;
		public int Rank;
		public int Rating;
		public bool BeFinished;

		public void Serialize(WBPlayerInfoData src, ref byte[] dest)
		{
			MemoryStream ms = new MemoryStream(dest);
			BinaryWriter writer = new BinaryWriter(ms);
			writer.Write(src.RoundID);
			writer.Write(src.MemberID);
			SerialString.Write(ref writer, src.Nickname ?? "");
			writer.Write(src.Rank);
			writer.Write(src.Rating);
			writer.Write(src.BeFinished);
			writer.Close();
		}
		
		public void Deserialize(byte[] src, ref WBPlayerInfoData dest)
		{
			MemoryStream ms = new MemoryStream(src);
			BinaryReader reader = new BinaryReader(ms);
			dest.RoundID = reader.ReadUInt64();
			dest.MemberID = reader.ReadUInt64();
			dest.Nickname = SerialString.Read(ref reader);
			dest.Rank = reader.ReadInt32();
			dest.Rating = reader.ReadInt32();
			dest.BeFinished = reader.ReadBoolean();
			reader.Close();
		}
		
		public int Size()
		{
			return MIN_DATA_SIZE + SerialString.GetByteCount(Nickname ?? "");
		}
	}
	
	/// <summary>
	/// Ranking is written before Rating, the reverse of their declaration order. Nickname goes
	/// last, after the 44 numeric bytes, and Deserialize follows the same order.
	/// </summary>
	public struct PvPInfoData : ICustomSerialize<PvPInfoData>
	{
		public UInt64 MemberID;
		public string Nickname;
		public UInt64 Rating;
		public UInt64 Ranking;
		public UInt32 CountWins;
		public UInt32 CountPlay;
		public UInt32 CountWinngStreak;
		public UInt32 BestWinngStreak;
		public UInt32 BattlePoint;
		
		private const int MIN_DATA_SIZE = 8 + 8 + 8 + 4 + 4 + 4 + 4 + 4;	//44

		public void Serialize(PvPInfoData v, ref byte[] dest)
		{
			MemoryStream ms = new MemoryStream(dest);
			BinaryWriter writer = new BinaryWriter(ms);
			writer.Write(v.MemberID);
			writer.Write(v.Ranking);
			writer.Write(v.Rating);
			writer.Write(v.CountWins);
			writer.Write(v.CountPlay);
			writer.Write(v.CountWinngStreak);
			writer.Write(v.BestWinngStreak);
			writer.Write(v.BattlePoint);
			
			SerialString.Write(ref writer, v.Nickname ?? "");

			writer.Close();
		}

		public void Deserialize(byte[] src, ref PvPInfoData v)
		{
			MemoryStream ms = new MemoryStream(src);
			BinaryReader reader = new BinaryReader(ms);
			v.MemberID = reader.ReadUInt64();
			v.Ranking = reader.ReadUInt64();
			v.Rating = reader.ReadUInt64();
			v.CountWins = reader.ReadUInt32();
			v.CountPlay = reader.ReadUInt32();
			v.CountWinngStreak = reader.ReadUInt32();
			v.BestWinngStreak = reader.ReadUInt32();
			v.BattlePoint = reader.ReadUInt32();
			
			v.Nickname = SerialString.Read(ref reader);
			
			reader.Close();
		}

		public int Size()
		{
			return MIN_DATA_SIZE + SerialString.GetByteCount(Nickname ?? "");
		}
	}
	
	/// <summary>
	/// Fixed part: 8 + 4 + 4 + 8 + 4 + 1 + 8 + 8 + 4 = 49 bytes, plus the FromName string.
	/// </summary>
	public struct MailItemData : ICustomSerialize<MailItemData>
	{
		public UInt64 RowID;
		public UInt32 TypeID;
		public UInt32 Quantity;
		public UInt64 From;
		public string FromName;
		public ItemType ItemType;
		public bool BeTimeLimit;
		public TimeSpan RemainTime;
		public DateTime CreateTime;
		public int DescribeID;
		
		private const int MIN_DATA_SIZE = 49;	//8 + 4 + 4 + 8 + 4 + 1 + 8 + 8 + 4

		public void Serialize(MailItemData v, ref byte[] dest)
		{
			MemoryStream ms = new MemoryStream(dest);
			BinaryWriter writer = new BinaryWriter(ms);
			writer.Write(v.RowID);
			writer.Write(v.TypeID);
			writer.Write(v.Quantity);
			writer.Write(v.From);
			
			// FromName sits in the middle, so ItemType and every later field shift by the string's
			// encoded length.
			SerialString.Write(ref writer, v.FromName ?? "");
			writer.Write((int)v.ItemType);
			writer.Write(v.BeTimeLimit);
			// TimeSpan and DateTime are both stored as Ticks. new TimeSpan(ticks) restores
			// RemainTime exactly, while CreateTime loses its Kind.
			writer.Write(v.RemainTime.Ticks);
			writer.Write(v.CreateTime.Ticks);
			writer.Write(v.DescribeID);

			writer.Close();
		}

		public void Deserialize(byte[] src, ref MailItemData v)
		{
			MemoryStream ms = new MemoryStream(src);
			BinaryReader reader = new BinaryReader(ms);
			
			v.RowID = reader.ReadUInt64();
			v.TypeID = reader.ReadUInt32();
			v.Quantity = reader.ReadUInt32();
			v.From = reader.ReadUInt64();
			v.FromName = SerialString.Read(ref reader);
			// Like ConfirmMsgData.Type, ItemType is read as an int and cast with no range check.
			v.ItemType = (ItemType)reader.ReadInt32();
			v.BeTimeLimit = reader.ReadBoolean();
			v.RemainTime = new TimeSpan(reader.ReadInt64());
			v.CreateTime = new DateTime(reader.ReadInt64());
			v.DescribeID = reader.ReadInt32();

			reader.Close();			
		}


		public int Size()
		{
			return MIN_DATA_SIZE + SerialString.GetByteCount(FromName ?? "");
		}
	}


	/// <summary>
	/// Fixed part of 45 bytes, then the EquipIDs array. The wire order puts TagID and OwnerMemberID
	/// ahead of CharTypeID.
	/// </summary>
	public struct CharInfoData : ICustomSerialize<CharInfoData>
	{
		public UInt64 CharID;
		public UInt32 CharTypeID;
		public UInt64 TagID;
		public UInt64 OwnerMemberID;
		public UInt64 Exp;
		public UInt64 EnhanceExp;
		public Byte AIType;
		public UInt64[] EquipIDs ;
		
		private const int MIN_DATA_SIZE = 8 + 4 + 8 + 8 + 8 + 8 + 1;	//45
		
		/// <summary>
		/// A null EquipIDs is replaced with an empty array before formatting, so ToString works on
		/// a default value.
		/// </summary>
		public override string ToString()
		{//"CharID=xxxxxxXXX,CharTypeID=XXXX..."
			return  "CharInfoData {"
			+ "CharID=" + CharID
			+ ",CharTypeID=" + CharTypeID
			+ ",TagID=" + TagID
			+ ",OwnerMemberID=" + OwnerMemberID
			+ ",Exp=" + Exp
			+ ",EnhanceExp=" + EnhanceExp
			+ ",AIType=" + AIType
			+ ",EquipIDs" + CommonUtility.GetArrayString(EquipIDs ?? new UInt64[]{})
			+ "}";
		}
		public void Serialize(CharInfoData v, ref byte[] dest)
		{
			MemoryStream ms = new MemoryStream(dest);
			BinaryWriter writer = new BinaryWriter(ms);
			// Wire order is CharID, TagID, OwnerMemberID, CharTypeID, which differs from the
			// declaration order. Deserialize reads in the same order.
			writer.Write(v.CharID);
			writer.Write(v.TagID);
			writer.Write(v.OwnerMemberID);
			writer.Write(v.CharTypeID);
			writer.Write(v.Exp);
			writer.Write(v.EnhanceExp);
			writer.Write(v.AIType);
			// The array goes last and may be null here. Size treats null as zero elements.
			SerialPrimaryTypeArr<UInt64>.Write(ref writer, v.EquipIDs);

			writer.Close();
		}
		
		public void Deserialize(byte[] src, ref CharInfoData v)
		{
			MemoryStream ms = new MemoryStream(src);
			BinaryReader reader = new BinaryReader(ms);
			v.CharID = (reader.ReadUInt64());
			v.TagID = (reader.ReadUInt64());
			v.OwnerMemberID = (reader.ReadUInt64());
			v.CharTypeID = (reader.ReadUInt32());
			v.Exp = (reader.ReadUInt64());
			v.EnhanceExp = (reader.ReadUInt64());
			v.AIType = reader.ReadByte();
			// Reads the array from the last position, matching Serialize. Any field added after it
			// would have to follow this call on both sides.
			v.EquipIDs = SerialPrimaryTypeArr<UInt64>.Read(ref reader);
			reader.Close();
		}
		
		/// <summary>
		/// Adds 8 bytes per equipment ID plus CustomTypeSerializer.SIZEOF_INT. For 3 IDs that is 45
		/// + 24 + SIZEOF_INT. The result must cover what Serialize writes, or the fixed-size stream
		/// over dest throws.
		/// </summary>
		public int Size()
		{
			Int32 equipCount = (EquipIDs == null) ? 0 : EquipIDs.Length;
			return MIN_DATA_SIZE + sizeof(UInt64) * equipCount + CustomTypeSerializer.SIZEOF_INT;	//int32 for equipCount
		}
	}
}
