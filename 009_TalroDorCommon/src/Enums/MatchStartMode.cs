namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Whether a match starts with one broadcast or device by device.
    /// </summary>
    public enum MatchStartMode
    {
        Broadcast,

        Individual
    }
}
