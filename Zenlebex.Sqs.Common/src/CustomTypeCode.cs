/*
 * Byte-sized codes for custom serialized types, grouped into plain value types, then newer
 * structured data types, then an unsigned short. Every member has an explicit value, so each code
 * stays fixed.
 */
namespace Zenlebex.Sqs.Common
{
    public enum CustomTypeCode : byte
    {
        #region 非property
        /// <summary>
        /// Codes start at 1, so a zero byte matches no member.
        /// </summary>
        Vector2 = 1,
        Vector3 = 2,
        Vector4 = 3,
        Guid = 4,
        DateTime = 5,
        TimeSpan = 6,
        Ulong = 7,
        Uint = 8,
        #endregion

        #region 新的序列化
        CharBookInfoTable = 9,

        CharInfoData = 10,
        LevelInfoData = 11,
        RecommandPlayerInfoData = 12,
        FriendInfoData = 13,
        ItemInfoData = 14,
        LootInfoData = 15,
        CustomDateTime = 16,
        PvPInfoData = 17,
        PvPRecord = 18,
        PvPSeasonData = 19,
        MailItemData = 20,
        InfChlLevelInfoData = 21,
        EquipInfoData = 22,
        WBInfoData = 23,
        WBPlayerInfoData = 24,
        MallDayLimitedData = 25,
        MissionConditionData = 26,
        MissionData = 27,
        MemberInfoData = 28,
        BillingData = 29,
        ConfirmMsgData = 30,
        #endregion

        #region troops1.1.4
        /// <summary>
        /// Ushort takes 31, after ConfirmMsgData's 30, so the earlier codes keep their values.
        /// </summary>
        Ushort = 31,
        #endregion

    }
}
