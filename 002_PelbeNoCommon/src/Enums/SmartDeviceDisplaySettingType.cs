namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the display settings associated with smart dispay
    /// </summary>
    public enum SmartDeviceDisplaySettingType
    {
        /// <summary>
        /// Display Shield
        /// </summary>
        Shield,
        /// <summary>
        /// Display FlashLight
        /// </summary>
        Flashlight,

        // Members the other parts use; numbers after those already given.
        IrRelayDisplay = 2,
    }
}
