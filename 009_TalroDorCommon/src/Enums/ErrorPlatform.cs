namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Starts at 1, so a zero value matches no platform.
    /// </summary>
    public enum ErrorPlatform
    {
        Debug = 1,
        Test = 2,
        Release = 3,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        SW = 4
    }
}
