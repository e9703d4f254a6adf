namespace Zenlebex.Sqs.Common
{
    /// <summary>
    /// The server's system error codes. The codes and their message templates come from the
    /// SystemErrorMessage table.
    /// </summary>
    public enum SystemError
    {
    }
}
