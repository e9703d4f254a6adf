namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// 描述当任务不能通过更新日志立即完成的原因
    /// </summary>
    public enum MissionNoStartReason
    {
        /// <summary>
        /// Subset shared by the failed and not-finished reasons, numbered the same.
        /// </summary>
        None = -1,
        /// <summary> 任务不能完成是因为它已经被完成 </summary>
        BeFinished = 0,
        /// <summary> 任务不能完成是因为它的前置任务还没完成 </summary>
        PreMissionNotFinished = 1,
        /// <summary> 任务不能完成是因为当前时间不在它持续时间内 </summary>
        NotInTime = 2,
        /// <summary> 任务不能完成是因为当前任务不存在 </summary>
        CannotFoundMission = 3,
    }
}
