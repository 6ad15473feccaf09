namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to set magazine debug flag that is sent to the device.
    /// </summary>
    public class ServerSetMagazineDebug : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerSetMagazineDebug command with specified communication method and magazine 
        /// debug flag
        /// </summary>
        /// <param name="communicator">The communication method for writing magazine debug flag</param>
        /// <param name="magazineDebugEnabled">The Magazine debug flag enabled state</param>
        public ServerSetMagazineDebug(IFentetroCommunicator communicator, bool magazineDebugEnabled)
            : base(Enums.UsbDeviceCommandType.ServerSetUsbOperation, communicator)
        {
            // This command shares the ServerSetUsbOperation type id, so Id cannot tell it apart
            // from a USB operation write. The flag is sent as "mag_debug 1\r" or "mag_debug 0\r".
            MagazineDebugEnabled = magazineDebugEnabled;
        }

        /// <summary>
        /// Represents the magazine debug flag enabled state
        /// </summary>
        public bool MagazineDebugEnabled { get; set; }

        /// <summary>
        /// The command text for the magazine debug flag writing command
        /// </summary>
        protected override string Command => string.Format("mag_debug {0}\r", MagazineDebugEnabled ? 1 : 0);
    }
}
