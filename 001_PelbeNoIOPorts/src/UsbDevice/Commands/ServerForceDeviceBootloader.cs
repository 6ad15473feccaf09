using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request to force local device into bootloader
    /// </summary>
    public class ServerForceDeviceBootloader : DeviceCommand
    {
        /// <summary>
        /// Determines whether the device is the console version processor or non console version processor
        /// </summary>
        private readonly bool _isConsoleVersion;

        /// <summary>
        /// Instantiates a new server to device message to force the device into bootloader with specified communication
        /// method
        /// </summary>
        /// <param name="communicator">The communication method for forcing device into boot loader</param>
        /// <param name="isConsoleVersion">Whether the console or non console version is being used</param>
        public ServerForceDeviceBootloader(IFentetroCommunicator communicator, bool isConsoleVersion)
            : base(Enums.UsbDeviceCommandType.ServerForceDeviceBootloader, communicator)
        {
            // The flag picks between two wire formats: the console version sends text, the other
            // sends a fixed binary frame.
            _isConsoleVersion = isConsoleVersion;
        }

        /// <summary>
        /// The force local device into bootloader command text
        /// </summary>
        /// <returns>The force local device into bootloader command text</returns>
        protected override string Command => "reset 1";

        /// <summary>
        /// Returns the command bytes depending on device
        /// </summary>
        /// <returns>Byte array of the force bootloader command</returns>
        protected override byte[] GetData()
        {
            // Command has no terminator, so the console path appends '\r' here and sends "reset
            // 1\r". The other path ignores Command and sends five fixed bytes.
            return _isConsoleVersion ? new List<byte>(base.GetData()) { (byte)'\r' }.ToArray()
                                     : new byte[] { 0x7E, 0x00, 0x01, 0xA5, 0x5A };
        }
    }
}
