namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a retrieval of Zigbee version command that is sent to the device.
    /// </summary>
    public class ServerRequestZigbeeVersion : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerRequestZigbeeVersion command with specified communication method.
        /// </summary>
        /// <param name="communicator">The communication method for retrieving Zigbee version</param>
        public ServerRequestZigbeeVersion(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerRequestZigbeeVersion, communicator)
        {
        }

        /// <summary>
        /// The command text for the Zigbee version.
        /// ATVR: Specifies that the Zigbee version was requested.
        /// </summary>
        protected override string Command => "ATVR\r";
    }
}
