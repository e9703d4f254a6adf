namespace Zenlebex.Sqs.Common
{
    public enum ResetModeEnum
    {      
        /// <summary>
        /// None is zero, so an unset mode never resets.
        /// </summary>
        None = 0,
        /// <summary>
        /// 利用DateTime的DayOfYear来判断两个DateTime是否在闰日重叠
        /// </summary>
        Daily = 1,
        /// <summary>
        /// 利用DateTime类自带的Compare方法判断两个DateTime是否在相同的一周
        /// </summary>
        Weekly = 2,
        /// <summary>
        /// 这个将用于不会被重置的活动次数
        /// </summary>
        Activity = 3,
        /// <summary>
        /// 利用TimeSpan来判断两个DateTime是否在闰周重叠
        /// </summary>
        DailyTimeSpan = 4,
    }
}
