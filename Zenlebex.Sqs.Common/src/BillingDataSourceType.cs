namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// 平台類型.
    /// BillingValidData 會參考此 
    /// </summary>
    public enum BillingDataSourceType
    {
        /// <summary>
        /// Unknown is -1 so PC starts at zero; keep existing values fixed.
        /// </summary>
        Unknown = -1,

        PC,
        Google,
        Apple,
		AndroidKDDI,
    }
}
