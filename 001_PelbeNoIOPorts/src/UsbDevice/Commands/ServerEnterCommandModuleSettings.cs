namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write Enter Command Module Settings command that is sent to
    /// the device
    /// </summary>
    public class ServerEnterCommandModuleSettings : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new request to enter Command Module settings with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for entering command module settings</param>
        public ServerEnterCommandModuleSettings(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerEnterCommandModuleSettings, communicator)
        {
        }

        /// <summary>
        /// Represents the enter command module command
        /// </summary>
        protected override string Command => "+++";
    }
}
