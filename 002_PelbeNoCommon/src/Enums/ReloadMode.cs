namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the available reload modes for the device.
    /// </summary>
    public enum ReloadMode
    {
        /// <summary>
        /// Specifies normal mode.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Specifies easy mode.
        /// </summary>
        Easy = 1,

        /// <summary>
        /// Specifies individual mode.
        /// </summary>
        Individual = 2,

        // Members the other parts use; numbers after those already given.
        Automatic = 3,
        ByClip = 4,
        Classic = 5,
        Manual = 6,
        NO_RELOAD_REAL_MAGAZINE = 7,
    }
}
