namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies known match states.
    /// </summary>
    public enum HostDeviceMatchState
    {
        /// <summary>
        /// Specifies that a match is initial.
        /// </summary>
        Initial = 0,

        /// <summary>
        /// Specifies that a match is loaded.
        /// </summary>
        Loaded = 1,

        /// <summary>
        /// Specifies that a match has begun playing.
        /// </summary>
        Playing = 2,

        /// <summary>
        /// Specifies that a match has completed playing.
        /// </summary>
        Stopped = 3,

        // Members the other parts use; numbers after those already given.
        Loading = 4,
        Unknown = 5,
    }
}
