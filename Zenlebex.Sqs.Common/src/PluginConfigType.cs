/*
 * Plugin config kinds; Count is 5, the number from Default to Flurry.
 */
namespace Zenlebex.Sqs.Common
{
    public enum PluginConfigType
    {
        None = -1,
        Default = 0,
        ReviewServer = 1,
        Twitter = 2,
        Partytrack = 3,
        Flurry = 4,
        Count = 5,
    }
}
