namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request to write status command that is sent to the server console
    /// </summary>
    public class ServerStatusCommand : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new request to write status command with specified communication method.
        /// </summary>
        /// <param name="communicator">The communication method for writing status command</param>
        public ServerStatusCommand(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerGetStatus, communicator)
        {
        }

        /// <summary>
        /// Writes the status text to the server console.
        /// </summary>
        protected override string Command => "Status\r";
    }
}
