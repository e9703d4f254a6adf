/*
 * Loads the item attribute table from an XML stream and answers static queries against it.
 * FileParser turns each child element of the document root into one ItemAttributeData, stores it
 * in the shared Data table under its ID, and along the way fills the buff-item list and may
 * overwrite RandomBuffPrice. The lookup helpers, the bag check and the random buff pick all read
 * that shared state, so they only see items once a stream has been parsed. GetItemCategory also
 * falls back to the equipment and character tables.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Zenlebex.Framework;
using Zenlebex.Framework.Logging;

#endregion

namespace Zenlebex.Sqs.Common.AttributeDatas
{
    /// <summary>
    /// 道具基础数据信息
    /// </summary>
    public class ItemAttributeData : BaseData<uint, ItemAttributeData>
    {
        #region fields

        /// <summary>
        /// Pass关卡门票道具ID
        /// </summary>
        public static readonly UInt32 PassLevelTicketID = 20001000;

        /// <summary>
        /// 游戏币
        /// </summary>
        public static readonly UInt32 GamePointID = 20000000;

        /// <summary>
        /// 市场积分
        /// </summary>
        public static readonly UInt32 MallPointID = 20000001;

        /// <summary>
        /// 友情点
        /// </summary>
        public static readonly UInt32 FriendPointID = 20000005;

        /// <summary>
        /// 体力
        /// </summary>
        public static readonly UInt32 EnergyID = 20000006;

        /// <summary>
        /// 召唤彩蛋门票
        /// </summary>
        public static readonly UInt32 EggTicketID = 20000007;

        /// <summary>
        /// 召唤彩蛋豪华门票
        /// </summary>
        public static readonly UInt32 HighEggTicketID = 20000008;

        /// <summary>
        /// PVP增加挑战次数Tick
        /// </summary>
        public static readonly UInt32 PvPIncTimesTick = 20000003;

        /// <summary>
        /// 减少剩余冷却时间Tick 
        /// </summary>
        public static readonly UInt32 PvPRestCDTimeTick = 20000002;

        /// <summary>
        /// PVP排名挑战Tick
        /// </summary>
        public static readonly UInt32 PvPRankChallengeTick = 20000004;

        /// <summary>
        /// 自动技能道具
        /// </summary>
        public static readonly UInt32 AutoUseSkillID = 20001009;

        /// <summary>
        /// 角色数量上限道具肉片
        /// </summary>
        public static readonly UInt32 CharBagCount = 20000009;

        /// <summary>
        /// 装备数量上限道具肉片
        /// </summary>
        public static readonly UInt32 EquipBagCount = 20000010;

        /// <summary>
        /// 材料数量上限道具肉片
        /// </summary>
        public static readonly UInt32 MaterialBagCount = 20000011;

        /// <summary>
        /// Weekly Boss增加关卡次数道具
        /// </summary>
        public static readonly UInt32 WBIncPlayTimes = 20000012;

        /// <summary>
        /// Infinite挑战增加次数道具
        /// </summary>
        public static readonly UInt32 ICIncPlayTimes = 20000013;

        /// <summary>
        /// 激活自动使用技能功能的点券数量
        /// </summary>
        public static readonly UInt64 AutoSkillBuffPrice = 500;

        /// <summary>
        /// 随机buff的价格
        /// </summary>
        public static UInt64 RandomBuffPrice = 1000;

        /// <summary>
        /// 随机Buff道具的ID
        /// </summary>
        private static readonly UInt32 RandomBuffItemID = 20001003;

        /// <summary>
        /// IDs of loaded items whose Category is ItemType.BuffItem, used by RandBuffItem. It stays
        /// null until FileParser runs, and RandBuffItem treats null like an empty list.
        /// </summary>
        private static List<uint> _buffItems = null;

        /// <summary>
        /// One shared generator for every RandBuffItem call, so picks come from a single random
        /// sequence.
        /// </summary>
        private static Random RandInst = new Random();

        #endregion

        #region properties

        /// <summary>
        /// 道具ID
        /// </summary>
        public UInt32 ItemTypeID { get; private set; }

        /// <summary>
        /// 道具名
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Comment { get; private set; }

        /// <summary>
        /// 材料获取备注
        /// </summary>
        public string StuffTip { get; private set; }

        /// <summary>
        /// 道具等级
        /// </summary>
        public Int32 Level { get; private set; }

        /// <summary>
        /// 道具稀有度
        /// </summary>
        public Int32 Quality { get; private set; }

        /// <summary>
        /// 道具类别
        /// </summary>
        public Int32 Category { get; private set; }

        /// <summary>
        /// 可叠加的最大数量
        /// </summary>
        public Int32 MaxStack { get; private set; }
        /// <summary>
        /// 模型
        /// </summary>
        public string Model { get; private set; }

        /// <summary>
        /// 击中的特效
        /// </summary>
        public string HitEffect { get; private set; }

        /// <summary>
        /// 图标图集
        /// </summary>
        public string IconAtlas { get; private set; }

        /// <summary>
        /// 图标指向
        /// </summary>
        public string IconSprite { get; private set; }

        /// <summary>
        /// 价格
        /// </summary>
        public UInt64 Price { get; private set; }

        /// <summary>
        /// 作用的Buff
        /// </summary>
        public Int32 BuffID { get; private set; }

        /// <summary>
        /// Buff CD时间
        /// </summary>
        public Int32 CDTime { get; private set; }

        /// <summary>
        /// 强化装备消耗的经验
        /// </summary>
        public UInt64 EXP { get; private set; }

        #endregion

        #region override

        /// <summary>
        /// Each child of the root element is one item row, and each child of a row is one field,
        /// matched by its exact, case-sensitive element name. Unknown names are ignored, and fields
        /// may appear in any order. A field whose text is not a valid number makes Parse throw,
        /// which ends the load. Rows added before that point stay in Data.
        /// </summary>
        protected override void FileParser(Stream streamData)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(streamData);
            XmlNode xnRoot = xml.DocumentElement;
            // The buff list is rebuilt on every parse, so IDs from an earlier load do not pile up.
            _buffItems = new List<uint>();

            foreach (XmlNode xnChild in xnRoot.ChildNodes)
            {
                ItemAttributeData data = new ItemAttributeData();
                // A row without a MAX_STACK element keeps a stack limit of 0.
                data.MaxStack = 0;
                foreach (XmlNode xn in xnChild.ChildNodes)
                {
                    switch (xn.Name)
                    {
                        case "ID":
                            {
                                uint id = UInt32.Parse(xn.InnerText);
                                // Rows are added to Data as soon as they are parsed, so this also
                                // catches a repeated ID later in the same file. For a repeat,
                                // ItemTypeID is left at 0, and the check after the field loop then
                                // drops the whole row, so the first row with that ID wins.
                                if (Data.ContainsKey(id))
                                {
                                    CommonLogger.Error("ItemAttributeData have the same key. itemIndex: " + id);
                                }
                                else
                                    data.ItemTypeID = id;
                            }
                            break;
                        case "MAX_STACK":
                            {
                                data.MaxStack = Int32.Parse(xn.InnerText);
                            }
                            break;
                        case "NAME":
                            {
                                data.Name = xn.InnerText;
                            }
                            break;
                        case "COMMENT":
                            {
                                data.Comment = xn.InnerText;
                            }
                            break;
                        case "StuffTip":
                            {
                                data.StuffTip = xn.InnerText;
                            }
                            break;
                        case "LEVEL":
                            {
                                data.Level = Int32.Parse(xn.InnerText);
                            }
                            break;
                        case "QUALITY":
                            {
                                data.Quality = Int32.Parse(xn.InnerText);
                            }
                            break;
                        case "CATEGORY":
                            {
                                data.Category = Int32.Parse(xn.InnerText);

                            }
                            break;
                        case "MODEL":
                            {
                                data.Model = xn.InnerText;
                            }
                            break;
                        case "HIT_EFFECT":
                            {
                                data.HitEffect = xn.InnerText;
                            }
                            break;
                        case "ICON_ATLAS":
                            {
                                data.IconAtlas = xn.InnerText;
                            }
                            break;
                        case "ICON_SPRITE":
                            {
                                data.IconSprite = xn.InnerText;
                            }
                            break;
                        case "Price":
                            {
                                data.Price = UInt64.Parse(xn.InnerText);
                            }
                            break;
                        case "Buff_ID":
                            {
                                data.BuffID = Int32.Parse(xn.InnerText);
                            }
                            break;
                        case "CD_TIME":
                            {
                                data.CDTime = Int32.Parse(xn.InnerText);
                            }
                            break;
                        case "EXP":
                            {
                                data.EXP = UInt64.Parse(xn.InnerText);
                            }
                            break;
                    }
                }

                // Rows with no ID element, a repeated ID, or an ID of 0 are not stored at all.
                // They also do not touch RandomBuffPrice or the buff list.
                if (data.ItemTypeID != 0)
                {
                    // The random buff price comes from the table rather than only from its initial
                    // value of 1000. If that row has no Price element, the price becomes 0.
                    if (data.ItemTypeID == RandomBuffItemID)
                    {
                        RandomBuffPrice = data.Price;
                    }
                    Data.Add(data.ItemTypeID, data);

                    // Only rows that passed the ID check are listed, so every ID in _buffItems can
                    // also be found in Data.
                    if (data.Category == (int)ItemType.BuffItem)
                    {
                        _buffItems.Add(data.ItemTypeID);
                    }
                    
                }
            }
        }

        #endregion

        #region  function
        /// <summary>
        /// 判断道具类型是否存在
        /// </summary>
        /// <returns></returns>
        public static bool HasItemType(Int32 itemType)
        {
            //道具存在，返回true
            if (itemType > (int)ItemType.None && itemType < (int)ItemType.Last)
            {
                // This checks only the fixed range from Char to Egg and does not look at the
                // loaded table.
                return true;
            }

            // Values on or outside the range bounds, including None and Last themselves, are
            // rejected.
            return false;
        }

        /// <summary>
        /// 该类型是不是材料或者道具
        /// </summary>
        /// <param name="itemTypeID"></param>
        /// <returns></returns>
        public static bool BeClassifiedToItemBag(UInt32 itemTypeID)
        {
            // Only this class's own table is searched. An ID that exists only as equipment or as a
            // character therefore returns false here.
            ItemAttributeData item = null;
            Data.TryGetValue(itemTypeID, out item);

            if (item != null)
            {
                // Categories other than Item and Materials fall out of the switch and return
                // false.
                switch ((ItemType)item.Category)
                {
                    case ItemType.Item:
                    case ItemType.Materials:
                        {
                            //游戏币不能算进背包
                            if (itemTypeID == ItemAttributeData.GamePointID || itemTypeID == ItemAttributeData.MallPointID
                                 || itemTypeID == ItemAttributeData.FriendPointID || itemTypeID == ItemAttributeData.EnergyID)
                            {
                                // These four IDs may be stored in the Item or Materials category
                                // but are still kept out of the bag. For example, GamePointID
                                // returns false even if its row says Item.
                                return false;
                            }
                            return true;
                        }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否道具存在
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        public static bool HasItem(UInt32 itemIndex)
        {
            // Only the loaded item table is checked, not the equipment or character tables that
            // GetItemCategory also uses.
            return Data.ContainsKey(itemIndex);
        }

        /// <summary>
        /// 随机一个buffitem
        /// </summary>
        /// <returns></returns>
        public static bool RandBuffItem(ref uint itemID)
        {
            // When this returns false, itemID is left with the value the caller passed in.
            if (_buffItems == null || _buffItems.Count == 0)
                return false;

            // The upper bound of Next is exclusive, so with 3 buff items the index is 0, 1 or 2.
            // Each listed item is equally likely.
            int index = RandInst.Next(0, _buffItems.Count);
            itemID = _buffItems[index];

            return true;
        }

        /// <summary>
        /// 获取道具属性数据
        /// </summary>
        /// <param name="itemTypeID"></param>
        /// <returns></returns>
        public static ItemAttributeData GetItemAttribute(uint itemTypeID)
        {
            ItemAttributeData itemAttribute = null;
            Data.TryGetValue(itemTypeID, out itemAttribute);
            // A missing ID is logged at debug level and returned as null, so callers must check
            // the result before using it.
            if (itemAttribute == null)
            {
                CommonLogger.Debug("[ItemAttributeData.GetItemAttribute]cannot found item. type_id = " + itemTypeID);
            }
            return itemAttribute;
        }

        /// <summary>
        /// 通过物品类型ID取得物品类别
        /// </summary>
        /// <param name="itemTypeID"></param>
        /// <returns></returns>
        public static ItemType GetItemCategory(uint itemTypeID)
        {
            // The tables are searched in a fixed order: items, then equipment, then characters. An
            // ID present in both the item and equipment tables gets the item table's category.
            ItemAttributeData itemAttribute;
            bool result = Data.TryGetValue(itemTypeID, out itemAttribute);
            if (result)
            {
                return (ItemType)itemAttribute.Category;
            }

            EquipAttributeData equipAttribute;
            result = EquipAttributeData.Data.TryGetValue(itemTypeID, out equipAttribute);
            if (result)
            {
                // The equipment row's numeric Category is cast to ItemType as it is, without
                // checking that it matches a defined member.
                return (ItemType)equipAttribute.Category;
            }

            result = CharactersAttributeData.Data.ContainsKey(itemTypeID);
            if (result)
            {
                // Character rows carry no category here, so any ID found in that table maps to
                // ItemType.Char.
                return ItemType.Char;
            }
            // None is returned for an ID found in no table, which is also the lower bound that
            // HasItemType rejects.
            return ItemType.None;
        }

        #endregion
    }
}
