namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request to confirm that menu state is Bootloader before requesting the console version
    /// </summary>
    public class ServerConfirmBootloader : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerConfirmBootloader command with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for confirming the bootloader state</param>
        public ServerConfirmBootloader(ISerialPortCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerRequestNonConsoleVersion, communicator)
        {
        }

        /// <summary>
        /// Represents the confirm bootloader command
        /// </summary>
        protected override string Command => "b";
    }
}
