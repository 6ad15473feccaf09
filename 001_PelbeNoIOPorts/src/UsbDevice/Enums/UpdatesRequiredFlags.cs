using System;

namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    /// <summary>
    /// The software components of a device that require an update.
    /// </summary>
    [Flags]
    public enum UpdatesRequiredFlags
    {
        /// <summary>
        /// Bits can be combined. For example, 0x03 means both Bootloader and Application need
        /// updating.
        /// </summary>
        None = 0x00,

        Bootloader = 0x01,

        Application = 0x02,

        GraphicsImage = 0x04,

        Audio = 0x08,

        ComProcessor = 0x10,

        GraphicsApplication = 0x20,

        GraphicsBootloader = 0x40,

        CANModem = 0x80,

        Graphics = GraphicsImage
    }
}
