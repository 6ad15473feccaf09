namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    /// <summary>
    /// Output level of the ir led.
    /// </summary>
    public enum IrLedOuput : byte
    {
        /// <summary>
        /// No output.
        /// </summary>
        None = 0,

        /// <summary>
        /// Low output.
        /// </summary>
        Low = 1,

        /// <summary>
        /// Medium output.
        /// </summary>
        Medium = 2,

        /// <summary>
        /// High output.
        /// </summary>
        High = 3,
        Off = None
    }
}
