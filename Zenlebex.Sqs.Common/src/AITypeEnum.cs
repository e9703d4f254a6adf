namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// AI类型
    /// </summary>
    public enum AITypeEnum : byte
    {
        /// <summary>
        /// 攻击型
        /// </summary>
        Attack,
        
        /// <summary>
        /// 防卫型
        /// </summary>
        Defence,
        
        /// <summary>
        /// 辅助型
        /// </summary>
        Support,
    }
}
