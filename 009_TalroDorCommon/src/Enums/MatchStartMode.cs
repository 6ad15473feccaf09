namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Whether a match starts with one broadcast or device by device.
    /// </summary>
    public enum MatchStartMode
    {
        Broadcast,

        Individual,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        HighVolumeNonPlayer = 2
    }
}
