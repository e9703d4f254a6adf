/*
 * Loads loot rows from XML into Data, builds per-group lookup tables, then draws random loot from
 * them. Each accepted row joins its group's weight table and ID list, and rows marked CAMOUFLAGE
 * also join a decoy list. TryRand picks one row by weight, adding schedule bonuses when a matching
 * schedule entry is active now, and rolls a quantity. GetRemainItem builds a batch of decoys plus
 * TryRand draws. The tables start null, so FileParser must run before any draw.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Zenlebex.Framework.Logging;
using Zenlebex.Framework.SyncEntityFramework;
using Zenlebex.Framework;

namespace Zenlebex.Sqs.Common.AttributeDatas
{
	//戰利品共通的屬性
	public class LootAttributeData : BaseData<int, LootAttributeData>
	{
		/// <summary>
		/// Group ID from LOOT_ID to the keys of its rows flagged CAMOUFLAGE.
		/// </summary>
		private static Dictionary<int, List<int>> _camouflage	= null;
		/// <summary>
		/// Group ID to a weight table over row keys, each weighted by the row's WEIGHTS value.
		/// </summary>
		private static Dictionary< int, WeightTable<int> > _randTable	= null;
		/// <summary>
		/// Group ID to the keys of every accepted row, decoys included.
		/// </summary>
		private static Dictionary< int, List<int> > _normalTable	= null;
		/// <summary>
		/// Shared buffer that GetRemainItem clears and fills on each call; results leave it through
		/// ToArray.
		/// </summary>
		private static List<LootInfoData> _tmpLootData = new List<LootInfoData>();
		/// <summary>
		/// Function types passed to the schedule query in TryRand; an active schedule for any of
		/// them switches the draw to TryRankWithBonus.
		/// </summary>
		private static FunctionAttributeData.FunctionTypes[] _bonusRankLoot = new FunctionAttributeData.FunctionTypes[] {
			default(FunctionAttributeData.FunctionTypes),
			FunctionAttributeData.FunctionTypes.Weapon,
			FunctionAttributeData.FunctionTypes.Armor,
			FunctionAttributeData.FunctionTypes.Necklace,
			FunctionAttributeData.FunctionTypes.Ring,
			FunctionAttributeData.FunctionTypes.Normal,
			FunctionAttributeData.FunctionTypes.EvolutionMaterial,
			FunctionAttributeData.FunctionTypes.SpecialItem
		};
		/// <summary>
		/// Scratch sums of WeightBonus per function type value, cleared at the start of each bonus
		/// draw.
		/// </summary>
		private static Dictionary<int, int> _tmpBonusWeight = new Dictionary<int, int>();
		/// <summary>
		/// Pairs of {count offset, chance in percent}; the chances add up to 100 and GetRemainItem
		/// walks them with a roll of 1 to 100.
		/// </summary>
		private static int[,] _fakeLootItem = new int[,] {{0,50}, {-1,25}, {-2,20}, {-3,5}};
		private static System.Random RandomInst = new Random();

		#region Variable
		private int _lootID;
		public int LootID
		{
			get { return _lootID; }
			private set { _lootID = value; }
		}
		//ItemType
		private ItemType _lootType;
		public ItemType LootType
		{
			get { return _lootType; }
			private set { _lootType = value; }
		}
		//Loot的分類編號
		private int _lootTypeID;
		public int LootTypeID
		{
			get { return _lootTypeID; }
			private set { _lootTypeID = value; }
		}
		//Item ID
		private uint _itemTypeID;
		public uint ItemTypeID
		{
			get { return _itemTypeID; }
			private set { _itemTypeID = value; }
		}
		//最大擁有該種物品的上限
		private int _maxCoin;
		public int MaxCoin
		{
			get { return _maxCoin; }
			private set { _maxCoin = value; }
		}
		//最小擁有該種物品的下限
		private int _minCoin;
		public int MinCoin
		{
			get { return _minCoin; }
			private set { _minCoin = value; }
		}
		//機率
		private int _weights;
		public int Weights
		{
			get { return _weights; }
			private set { _weights = value; }
		}
		
		//是否為偽裝掉落物
		private bool _isCamouflage;
		public bool Camouflage {
			get { return _isCamouflage; }
			private set { _isCamouflage = value; }
		}
		#endregion

		protected override void FileParser(Stream streamData)
		{
			// The three lookup tables are rebuilt from scratch on each parse.
			_randTable = new Dictionary< int, WeightTable<int> >();	
			_camouflage = new Dictionary<int, List<int>>();
			_normalTable = new Dictionary<int, List<int>>();
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(streamData);
			XmlNode root = xmlDoc.DocumentElement;
			int i = 0;
			foreach (XmlNode node in root.ChildNodes) {
				LootAttributeData data = new LootAttributeData();
				// The key is the count of rows accepted so far, not the LOOT_ID; i only advances
				// for accepted rows, so keys run 0, 1, 2 without gaps and a rejected row's key is
				// reused.
				data.LootID = i;
				data.Camouflage = false;
				foreach (XmlNode child_node in node.ChildNodes) {
					switch (child_node.Name) {
					case "LOOT_ID":
						int id = int.Parse(child_node.InnerText);
						if (Data.ContainsKey(data.LootID)) {
							CommonLogger.Error("LootAttributeData have the same key. lootID: " + id);
						}
						else {
							data.LootTypeID = id;
						}
						break;
					case "ITEM_ID":
						data.ItemTypeID = uint.Parse(child_node.InnerText);
						break;
					case "ITEM_TYPE":
						data.LootType = (ItemType)int.Parse(child_node.InnerText);
						break;
					case "MAX_COIN":
						data.MaxCoin = int.Parse(child_node.InnerText);
						break;
					case "MIN_COIN":
						data.MinCoin = int.Parse(child_node.InnerText);
						break;
					case "WEIGHTS":
						data.Weights = int.Parse(child_node.InnerText);
						break;
					case "CAMOUFLAGE":
						data.Camouflage = (child_node.InnerText == "1")? true : false;
						break;
					default:
						break;
					}
				}
				// Rows without a positive LOOT_ID are dropped entirely. Decoy rows also enter the
				// weight table and the normal list, so TryRand can draw them too.
				if (data.LootTypeID > 0) {
					Data.Add(data.LootID, data);
					WeightTable<int> weightTable;
					if(!_randTable.TryGetValue(data.LootTypeID, out weightTable)) {
						weightTable = new WeightTable<int>(0);
						_randTable.Add(data.LootTypeID, weightTable);
					}
					weightTable.Add(data.LootID, data.Weights);

					if (data.Camouflage) {
						List<int> camouflageIDs;
						if (!_camouflage.TryGetValue(data.LootTypeID, out camouflageIDs)) {
							camouflageIDs = new List<int>();
							_camouflage.Add(data.LootTypeID, camouflageIDs);
						}
						camouflageIDs.Add(data.LootID);
					}
					List<int> normalIDs;
					if (!_normalTable.TryGetValue(data.LootTypeID, out normalIDs)) {
						normalIDs = new List<int>();
						_normalTable.Add(data.LootTypeID, normalIDs);
					}
					normalIDs.Add(data.LootID);
					i++;
				}
				
			}		
		}

		/// <summary>
		/// Returns the shared list of row keys for the group, or null for an unknown group.
		/// </summary>
		public static List<int> GetLootData(int lootTypeID) {
			List<int> lootIDs;
			if(_normalTable.TryGetValue(lootTypeID, out lootIDs)) {
				return lootIDs;
			}
			return null;
		}
		
		//randomerLootID
		public static bool TryRand(int lootTypeID, System.Random random, out LootInfoData result, out string errorMessage)
		{
			// Returns false with a message when the group has no weight table or the drawn key is
			// missing from Data; on success AttrID is the row key, not the item ID.
			errorMessage = "";
			result = new LootInfoData();
			WeightTable<int> weightTable;
			if (!_randTable.TryGetValue(lootTypeID, out weightTable)) {
				errorMessage = "[LootAttributeData.TryRand] weightTable not found! lootTypeID = " + lootTypeID; 
				return false;
			}
			int resultLootID = 0;
			List<ScheduleDataAttributeData> listSchedule;
			// Uses the local clock at call time to find active schedule entries.
			if (ScheduleDataAttributeData.TryGetSatisfy(DateTime.Now, TargetTypes.Function, _bonusRankLoot, out listSchedule)) {
				if (!TryRankWithBonus(random, weightTable, listSchedule, out resultLootID, out errorMessage)) {
					return false;
				}
			} else {
				if(!weightTable.RandKey(random, out resultLootID, out errorMessage)) {
					return false;
				}
			}
			LootAttributeData lootAttData;
			if (!Data.TryGetValue(resultLootID, out lootAttData)) {
				errorMessage = "[LootAttributeData.TryRand] LootAttributeData not found! resultLootID=" + resultLootID;
				return false;
			}
			result.Type = lootAttData.LootType;
			result.TypeID = lootAttData.ItemTypeID;
			result.AttrID = resultLootID;

			// Quantity comes from Next with an exclusive upper bound over a floor of at least 1:
			// MinCoin 0 and MaxCoin 5 give 1 to 4, while MinCoin 3 and MaxCoin 3 give Next(3, 3),
			// which returns 3. MaxCoin itself is reached only when it equals the floor.
			int minVal = lootAttData.MinCoin <= 0? 1 : lootAttData.MinCoin;
			int maxVal = (lootAttData.MaxCoin < minVal)? minVal : lootAttData.MaxCoin;
			int quantity = random.Next(minVal, maxVal);
			result.Quantity = (quantity <= 0)? 1 : quantity;
			return true;
		}


		/// <summary>
		/// Draws one row key with each row's weight raised by the summed WeightBonus of active
		/// schedules whose function type has the same integer value as the row's ItemType. Both
		/// passes must see rows in the same order: the first totals the raised weights, the second
		/// subtracts them from a roll until it drops below zero. Example: weights 10 and 30 with a
		/// bonus of 20 on the first row's type give a total of 60; rolls 0 to 29 pick the first
		/// row, 30 to 59 the second.
		/// </summary>
		private static bool TryRankWithBonus(System.Random random, WeightTable<int> weightTable, List<ScheduleDataAttributeData> listSchedule, out int resultLootID, out string errorMessage)
		{
			CommonLogger.Debug ("[LootAttributeData.TryRankWithBonus]");
			resultLootID = 0;
			errorMessage = "";

			_tmpBonusWeight.Clear ();

			for (int i = 0; i < listSchedule.Count; ++ i) {
				FunctionAttributeData tmpFunction;
				// Schedule entries whose TargetID has no FunctionAttributeData row add nothing;
				// several entries of the same type add up.
				if (FunctionAttributeData.Data.TryGetValue (listSchedule [i].TargetID, out tmpFunction)) {
					int tmpFuncType = (int)tmpFunction.Type;
					if (!_tmpBonusWeight.ContainsKey (tmpFuncType)) {
						_tmpBonusWeight.Add (tmpFuncType, 0);
					}
					_tmpBonusWeight [tmpFuncType] += tmpFunction.WeightBonus;
				}
			}

			int tmpWeight = 0;
			int lootType = 0;
			int totalWeight = 0;
			foreach (KeyValuePair<int, int> pair in weightTable.GetTableIterator ()) {
				int tmpLootID = pair.Key;
				int tmpLootIDWeight = pair.Value;
				LootAttributeData tmpAttribute;
				// Rows missing from Data are skipped in both passes, keeping the total and the
				// scan consistent.
				if (Data.TryGetValue (tmpLootID, out tmpAttribute)) {
					lootType = (int)tmpAttribute.LootType;
					tmpWeight = _tmpBonusWeight.ContainsKey(lootType)? _tmpBonusWeight[lootType] : 0 ;
					totalWeight += tmpLootIDWeight + tmpWeight;
				}
			}

			int randResult = random.Next (totalWeight);
			foreach (KeyValuePair<int, int> pair in weightTable.GetTableIterator ()) {
				int tmpLootID = pair.Key;
				int tmpLootIDWeight = pair.Value;
				LootAttributeData tmpAttribute;
				if (Data.TryGetValue (tmpLootID, out tmpAttribute)) {
					lootType = (int)tmpAttribute.LootType;
					tmpWeight = _tmpBonusWeight.ContainsKey(lootType)? _tmpBonusWeight[lootType] : 0 ;
					randResult -= tmpLootIDWeight + tmpWeight;

					if (randResult < 0) {
						resultLootID = tmpLootID;
						return true;
					}
				}
			}

			// Reached when no row brings the roll below zero, as when every raised weight is 0 and
			// Next(0) returns 0.
			errorMessage = "[LootAttributeData.TryRankWithBonus] randResult out of range!";
			return false;
		}

		//get Loot Info data from loot id
		private static bool TryGetLootInfoData(int lootID, out LootInfoData rs) 
		{
			// On a miss every field is set to zero or None because the out struct must be assigned
			// before returning. On a hit, Quantity uses the shared RandomInst and the same
			// floor-and-ceiling rule as TryRand.
			LootAttributeData att = null;
			if (!Data.TryGetValue(lootID, out att)) {
				rs.UID 		= 0;
				rs.TypeID	= 0;
				rs.Quantity		= 0;
				rs.Type		= ItemType.None;
				rs.AttrID 	= 0;
				rs.BeCamouflage = false;
				return false;
			}

			rs.UID 		= 0;
			rs.TypeID	= att.ItemTypeID;
			int minVal = att.MinCoin <= 0? 1 : att.MinCoin;
			int maxVal = (att.MaxCoin < minVal)? minVal : att.MaxCoin;
			rs.Quantity	= RandomInst.Next(minVal, maxVal);
			rs.Type 	= att.LootType; 
			rs.AttrID 	= att.LootID;
			rs.BeCamouflage = att.Camouflage;
			return true;
		}

		//is item need camouflage
		public static bool IsNeedCamouflageItem(int itemTypeID) 
		{			
			// Only flagged rows are listed in _camouflage, so the first row found with this item
			// ID returns true; an item in no decoy list gives false.
			foreach (KeyValuePair<int, List<int>> pair in _camouflage) {
				int i;
				for(i = 0; i < pair.Value.Count; ++ i) {
					if(Data[pair.Value[i]].ItemTypeID == itemTypeID) {
						return Data[pair.Value[i]].Camouflage;
					}
				}
			}
			
			return false;
		}




		//each item one
		public static LootInfoData[] GetRemainItem(int lootTypeID, int lootNum) {		
			// Fewer than 6 requested slots give an empty array.
			if (lootNum < 6) {
				CommonLogger.Error("[LootAttributeData.GetCamouflageItem] at least 6 items for show item and real item");
				return new LootInfoData[0];
			}

			//get items quantity
			int tmpIdx = 0;
			// The roll picks an offset from _fakeLootItem: rolls 1 to 50 give 0, 51 to 75 give -1,
			// 76 to 95 give -2 and 96 to 100 give -3. The batch size becomes lootNum plus that
			// offset minus 1, so lootNum 6 with roll 80 gives 6 - 2 - 1 = 3 entries.
			int rank = RandomInst.Next(1, 101);
			while ( (rank = rank - _fakeLootItem[tmpIdx,1]) > 0  ) {
				tmpIdx ++;
			}
			
			lootNum = lootNum + _fakeLootItem[tmpIdx, 0] - 1;

			_tmpLootData.Clear();
			List<int> cammoufageLootTable;
			// An unknown group is logged and handled as one with no decoys, so the whole batch
			// comes from TryRand.
			if (!_camouflage.TryGetValue(lootTypeID, out cammoufageLootTable)) {
				CommonLogger.Warn("[LootAttributeData.GetCamouflageItem] loot_type_id(" + lootTypeID + ") not found!!");
				cammoufageLootTable = new List<int>();
			}

			// A coin flip chooses one decoy or, when the group has at least two decoy rows, two;
			// each decoy takes one slot from the batch. The two indices are drawn independently
			// and can name the same row.
			int randCamouflage = RandomInst.Next() % 2;
			int randCamouflageIdx = -1;
			int randCamouflageIdx2 = -1;
			
			//random items
			if (cammoufageLootTable.Count == 0) {
				// A group without decoy rows gets real draws only.
			}
			else if (randCamouflage == 0 || cammoufageLootTable.Count == 1) {
				randCamouflageIdx = RandomInst.Next(0, cammoufageLootTable.Count);
				lootNum -= 1;
			} 
			else {
				randCamouflageIdx = RandomInst.Next(0, cammoufageLootTable.Count);
				randCamouflageIdx2 = RandomInst.Next(0, cammoufageLootTable.Count);
				lootNum -= 2;
			}
			
			if (randCamouflageIdx >= 0) {
				//get random item info	
				LootInfoData lootInfordata;		
				// A failed lookup still appends the zeroed entry, keeping the slot count.
				if (!TryGetLootInfoData(cammoufageLootTable[randCamouflageIdx], out lootInfordata)) {
						CommonLogger.Warn("[LootAttributeData.GetCamouflageItem] loot_id(" + cammoufageLootTable[randCamouflageIdx] + ") not found!!");
				}
				_tmpLootData.Add(lootInfordata);
			}
			
			if (randCamouflageIdx2 >= 0) {
				LootInfoData lootInfordata2;		
				if (!TryGetLootInfoData(cammoufageLootTable[randCamouflageIdx2], out lootInfordata2)) {
						CommonLogger.Warn("[LootAttributeData.GetCamouflageItem] loot_id(" + cammoufageLootTable[randCamouflageIdx2] + ") not found!!");
				}
				_tmpLootData.Add(lootInfordata2);
			}
			
			string errmsg = "";
			// Fills the remaining slots with weighted draws, which can also land on decoy rows; if
			// a draw fails, the entries gathered so far are returned.
			while (lootNum-- > 0) {
				LootInfoData remainItem;
				errmsg = "";
				if (!TryRand(lootTypeID, RandomInst, out remainItem, out errmsg)) {
				  	CommonLogger.Error("[LootAttributeData.GetCamouflageItem] cannot get LootInfoData lootTypeID = " + lootTypeID);
				  	return _tmpLootData.ToArray();
				}
				else {
					_tmpLootData.Add(remainItem);
				}
			}
			// ToArray copies the buffer, so the returned array is unaffected when the next call
			// clears it.
			return _tmpLootData.ToArray();
		}
	}

}
