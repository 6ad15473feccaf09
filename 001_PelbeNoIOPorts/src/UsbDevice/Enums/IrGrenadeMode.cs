namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    /// <summary>
    /// The UDP command to set the Ir mode on the Hyperion.
    /// </summary>
    public enum IrGrenadeMode : short
    {
        /// <summary>
        /// Send Command to set to kill.
        /// </summary>
        Kill = 0x07F8,

        /// <summary>
        /// Send Command to set to stun.
        /// </summary>
        Stun = 0x07F9,

        /// <summary>
        /// The settings screen's names for the two local ids.
        /// </summary>
        Red = Kill,
        OffRed = Stun
    }
}
