namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    ///  Represents a request from the server to read Zigbee channel that is sent to the device
    /// </summary>
    public class ServerRequestZigbeeChannel : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new request for Zigbee channel with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for requesting Zigbee channel</param>
        public ServerRequestZigbeeChannel(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerEnterCommandModuleSettings, communicator)
        {
        }

        /// <summary>
        /// The command text for the request Zigbee channel
        /// </summary>
        protected override string Command => "ATCH\r";
    }
}
