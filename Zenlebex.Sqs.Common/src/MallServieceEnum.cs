namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// Values after None are implicit, so the order is part of the stored meaning.
    /// </summary>
    public enum MallServieceEnum
    {
        None = 0,
		
		Egg,
		
        /// <summary>
        /// 體力
		/// VIP 的服務 Switch 基本上不轉換. ( 除了0 )
        /// </summary>
        Energy,
		
        /// <summary>
        /// 神 Game Point
        /// </summary>
        GamePoint,
        
        /// <summary>
        /// 魔神轉換
        /// </summary>
        Char,
		
		/// <summary>
		/// Equip and Item follow Char implicitly; inserting earlier members shifts them.
		/// </summary>
		Equip,
        Item,

        CharBagSize,     // 魔神最大存放数量扩充
        EquipBagSize,    // 装备最大存放数量扩充
        ItemBagSize      // 道具最大存放数量扩充
    }
}
