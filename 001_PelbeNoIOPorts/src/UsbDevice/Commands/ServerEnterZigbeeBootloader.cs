namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request to enter Zigbee bootloader command that is sent to the device
    /// </summary>
    public class ServerEnterZigbeeBootloader : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new request to enter Zigbee bootloader with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for entering Zigbee bootloader</param>
        public ServerEnterZigbeeBootloader(ISerialPortCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerEnterZigbeeBootloader, communicator)
        {
        }

        /// <summary>
        /// Represents the enter Zigbee bootloader command
        /// </summary>
        protected override string Command => "ATFR\r";
    }
}
