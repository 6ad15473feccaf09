namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request to start the device application
    /// </summary>
    public class ServerStartDeviceApplication : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new server start device request message with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for starting the device application</param>
        public ServerStartDeviceApplication(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerStartDeviceApplication, communicator)
        {
        }

        /// <summary>
        /// Represents the device start application command
        /// </summary>
        protected override string Command => "R";
    }
}
