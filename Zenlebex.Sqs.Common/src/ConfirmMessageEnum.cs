/*
 * Confirmation message kinds; the single member is fixed at zero.
 */
namespace Zenlebex.Sqs.Common
{
    public enum ConfirmMessageEnum
    {
        /// <summary>
        /// 神格已达到最高级
        /// </summary>
        CharMarkMaxLevel = 0,
    }
}
