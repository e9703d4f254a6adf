/*
 * Mail source kinds. SendByOther is -1, and the members after GetFromIC keep counting on
 * implicitly, so SignInReward is 10.
 */
namespace Zenlebex.Sqs.Common
{
    public enum MailDescibeType
    {
        SendByOther = -1,
        InventoryFull = 0,
        GetFromWorldBoss = 1,
        GetFromPvPMission = 2,
        GetFromVIPLvUp = 3,
        GetFromVIPDailyLogin = 4,
        GetFromIC = 5,
        GetFromMaxLvChar,
        WatchCMReward,
        Twitter,
        SystemRedeem,
        SignInReward,
    }
}
