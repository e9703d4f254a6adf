namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// 抽蛋的类型
    /// </summary>
    public enum LotteryTypeEnum
    {
        /// <summary>
        /// 不执行
        /// </summary>
        None = 0,
        
        /// <summary>
        /// 消耗神格心石一次
        /// </summary>
        GamePointOneTime = 1,
        
        /// <summary>
        /// 消耗神格心石十次
        /// </summary>
        GamePointTenTimes = 2,
        
        /// <summary>
        /// 消耗友情心石一次
        /// </summary>
        FriendPointOneTime = 3,
        
        /// <summary>
        /// 消耗友情心石十次
        /// </summary>
        FriendPointTenTimes = 4,
    }
}
