namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// The motions an actor plays. StateManager lets a motion up to 10 be interrupted; LastType
    /// marks the end and stays the last member.
    /// </summary>
    public enum MotionIDType
    {
        Idle = 0,
        Run,
        Skill0,
        Skill1,
        Skill2,
        Skill3,
        Skill4,
        Hit,
        Knockback,
        Stun,
        Victory,
        Death,
        LastType
    }
}
