namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write magazine size command that is sent to the device
    /// </summary>
    public class ServerWriteMagazineSize : DeviceCommand
    {
        /// <summary>
        /// Represents the magazine size specified to be written
        /// </summary>
        private readonly int _magazineSize;

        /// <summary>
        /// Instantiates a server magazine size request command with specified communication method and ammo size
        /// </summary>
        /// <param name="communicator">The communication method for writing magazine size</param>
        /// <param name="magazineSize">The new magazine size to write</param>
        public ServerWriteMagazineSize(IFentetroCommunicator communicator, int magazineSize)
            : base(Enums.UsbDeviceCommandType.ServerWriteMagazineSize, communicator)
        {
            // The size is not validated; 12 becomes "magazine_size 12\r". The read request uses
            // the same keyword with no argument.
            _magazineSize = magazineSize;
        }

        /// <summary>
        /// Represents the write magazine size command by providing the ammo capacity
        /// </summary>
        protected override string Command => $"magazine_size {_magazineSize}\r";
    }
}
