namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to read saved magazine size command that is sent to the device
    /// </summary>
    public class ServerRequestMagazineSize : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerRequestMagazineSize command with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for retrieve and write magazine size</param>
        public ServerRequestMagazineSize(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerRequestMagazineSize, communicator)
        {
        }

        /// <summary>
        /// The command text for the request to read saved magazine size command
        /// </summary>
        protected override string Command => "magazine_size\r";
    }
}
