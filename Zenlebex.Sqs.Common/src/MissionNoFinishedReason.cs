namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// 描述当任务不能通过更新日志立即完成的原因
    /// </summary>
    public enum MissionNoFinishedReason
    {
        /// <summary>
        /// None is -1 so real reasons start at zero.
        /// </summary>
        None = -1,
        /// <summary> 任务不能完成是因为它已经被完成 </summary>
        MissionNotStartBeFinished = 0,
        /// <summary> 任务不能完成是因为它的前置任务还没完成 </summary>
        MissionNotStartPreMissionNotFinished = 1,
        /// <summary> 任务不能完成是因为当前时间不在它持续时间内 </summary>
        MissionNotStartNotInTime = 2,
        /// <summary> 任务不能完成是因为找不到该任务 </summary>
        MissionNotStartCannotFoundMission = 3,
        /// <summary> 任务不能完成是因为不存在满足其MissionCondition需要的ID和Value </summary>
        NotFoundCondiIDValue = 4,
        /// <summary> 任务不能完成是因为当前任务不存在 </summary>
        NotFoundMission = 5,
        /// <summary> 任务不能完成是因为至少有一个条件不能达成 </summary>
        UnSatisfiedCondiCount = 6,
    }
}
