namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request for the Zigbee Bootloader Firmware Version command that is sent to the device
    /// </summary>
    public class ServerRequestBootloaderVersion : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerRequestBootloaderVersion command with specified communication method.
        /// </summary>
        /// <param name="communicator">The communication method for retrieving bootloader version</param>
        public ServerRequestBootloaderVersion(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerRequestBootloaderVersion, communicator)
        {
        }

        /// <summary>
        /// The command text for the Version request command
        /// </summary>
        protected override string Command => "V";
    }
}
