namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write Exit Command Module Settings command that is sent to
    /// the device
    /// </summary>
    public class ServerExitCommandModuleSettings : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new request to exit Command Module settings with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for exiting command module settings</param>
        public ServerExitCommandModuleSettings(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerRequestCommandModuleZigbeeChannel, communicator)
        {
        }

        /// <summary>
        /// Represents the exit command module command
        /// </summary>
        protected override string Command => "ATCN\r";
    }
}
