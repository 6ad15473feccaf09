namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request to verify Zigbee bootloader command that is sent to the device
    /// </summary>
    public class ServerVerifyZigbeeBootloader : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerVerifyZigbeeBootloader command with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for verifying Zigbee bootloader</param>
        public ServerVerifyZigbeeBootloader (ISerialPortCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerVerifyZigbeeBootloader, communicator)
        {
        }

        /// <summary>
        /// Represents the verify Zigbee bootloader command
        /// </summary>
        protected override string Command => "+";
    }
}
