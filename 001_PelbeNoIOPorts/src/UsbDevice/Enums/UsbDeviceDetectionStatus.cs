namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    /// <summary>
    /// Detection Status of USB Device.
    /// </summary>
    public enum UsbDeviceDetectionStatus
    {
        /// <summary>
        /// Requested device is found.
        /// </summary>
        Found = 0x00000000,

        /// <summary>
        /// Requested device is not found.
        /// </summary>
        NotFound,

        /// <summary>
        /// Requested device is removed.
        /// </summary>
        Removed,

        /// <summary>
        /// Device is detected.
        /// </summary>
        Detected,

        /// <summary>
        /// Updating Eeprom.
        /// </summary>
        UpdatingEeprom,

        Processing
    }
}
