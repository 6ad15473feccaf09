namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request for the Non console version command that is sent to the device
    /// </summary>
    public class ServerRequestNonConsoleVersion : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerRequestNonConsoleVersion command with specified communication method.
        /// </summary>
        /// <param name="communicator">The communication method for retrieving non console version</param>
        public ServerRequestNonConsoleVersion(ISerialPortCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerRequestNonConsoleVersion, communicator)
        {
        }

        /// <summary>
        /// The command text for the non console version retrieval command.
        /// </summary>
        protected override string Command => "S";
    }
}
