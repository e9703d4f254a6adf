/*
 * Account kinds, with Unknown at zero as the default value.
 */
namespace Zenlebex.Sqs.Common
{
    public enum AccountType
    {
        Unknown = 0,
        Guest,
        Game,
        Facebook,
        Google,
        Twitter,
        Apple,
    }
}
