namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// The kinds of marquee message. None marks a row with no valid type and is not stored.
    /// </summary>
    public enum MarqueeTypes
    {
        None = 0,
        Mission,
        Item,
        Equip,
        Character,
        Strengthen,
        Evolution,
        Boss,
        Event,
        RegularMaintenance,
        EmergencyMaintenance
    }
}
