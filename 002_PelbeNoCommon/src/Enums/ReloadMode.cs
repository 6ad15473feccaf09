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
    }
}
