namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write magazine ammo capacity command that is sent to the device
    /// </summary>
    public class ServerWriteCO2Capacity : DeviceCommand
    {
        /// <summary>
        /// Instantiates a server magazine ammo capacity request command with specified communication method and ammo size
        /// </summary>
        /// <param name="communicator">The communication method for writing magazine size</param>
        /// <param name="co2Capacity">The new magazine size to write</param>
        public ServerWriteCO2Capacity(IFentetroCommunicator communicator, int co2Capacity)
            : base(Enums.UsbDeviceCommandType.ServerWriteConsoleCO2Capacity, communicator)
        {
            // Despite the name, the text sent is "mag_ammo_cap", so 30 becomes "mag_ammo_cap
            // 30\r". The value is not checked, and a negative capacity is sent unchanged.
            CO2Capacity = co2Capacity;
        }

        /// <summary>
        /// Represents the magazine size specified to be written
        /// </summary>
        public int CO2Capacity { get; private set; }

        /// <summary>
        /// Represents the write magazine ammo capacity command by providing the ammo capacity
        /// </summary>
        protected override string Command => string.Format("mag_ammo_cap {0}\r", CO2Capacity);
    }
}
