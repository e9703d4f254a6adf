namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// What a schedule row targets. Function points at a FunctionAttributeData row.
    /// </summary>
    public enum TargetTypes
    {
        Function
    }
}
