namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// 描述命中日志中为失败的原因
    /// </summary>
    public enum MissionFailedUpdate
    {
        /// <summary>
        /// None is -1 so the failure reasons start at zero.
        /// </summary>
        None = -1,
        /// <summary> 任务已经被完成 </summary>
        MissionNoStartBeFinished = 0,
        /// <summary> 任务的前置任务还没有完成 </summary>
        MissionNoStartPreMissionNotFinished = 1,
        /// <summary> 任务的持续时间还未开始或者已经结束 </summary>
        MissionNoStartNotInTime = 2,
        /// <summary> 找不到该ID的任务 </summary>
        MissionNoStartCannotFoundMission = 3,
        /// <summary> 找不到该id对式的Value </summary>
        NotFoundMissionID = 4,
        /// <summary> 中断日志的长度和Condition配置不匹配 </summary>
        WrongConditionLength = 5,
        /// <summary> 条件没有找到对应的ID或Value </summary>
        NotFoundConditionValueOrID = 6,
        /// <summary> 重置次数不一致 </summary>
        ResetTimesNotSame = 7,
    }
}
