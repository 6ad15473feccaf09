namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server for EEPROM selection that is sent to the device
    /// </summary>
    public class ServerWriteSetting : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new request to write the EEPROM number with specified communication method
        /// and EEPROM selection
        /// </summary>
        /// <param name="communicator">The communication method for writing the EEPROM selection</param>
        /// <param name="number">The EEPROM selection </param>
        public ServerWriteSetting(IFentetroCommunicator communicator, int number)
            : base(Enums.UsbDeviceCommandType.ServerSetUsbOperation, communicator)
        {
            // The command shares the ServerSetUsbOperation type id, so Id is the same as for the
            // USB operation and magazine debug writes. 2 becomes "settings 2\r".
            Number = number;
        }

        /// <summary>
        /// Represents the EEPROM selection
        /// </summary>
        public int Number { get; private set; }

        /// <summary>
        /// Represents the setting number command by providing the desired EEPROM selection
        /// </summary>
        protected override string Command => string.Format("settings {0}\r", Number);
    }
}
