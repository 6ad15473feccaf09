namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request to Unlock the Zigbee Bootloader command that is sent to the device
    /// </summary>
    public class ServerUnlockBootloader : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerUnlockBootloader command with specified communication method.
        /// </summary>
        /// <param name="communicator">The communication method for unlocking bootloader</param>
        public ServerUnlockBootloader(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerUnlockBootloader, communicator)
        {
        }

        /// <summary>
        /// The command text for the Unlock Bootloader command
        /// </summary>
        protected override string Command => "UNLOCK";
    }
}
