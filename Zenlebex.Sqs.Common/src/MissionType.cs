/*
 * Mission categories, numbered from Achievement at 1 after None at zero.
 */
namespace Zenlebex.Sqs.Common
{
    public enum MissionType
    {
        None = 0,
        Achievement,
        Activity,
        Daily,
        Weekly,
        RepeatedCompetition,
        Competition,
    }
}
