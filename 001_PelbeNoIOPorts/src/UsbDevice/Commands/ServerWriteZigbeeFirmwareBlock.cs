namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents writing Zigbee firmware block message to the device for firmware updates.
    /// </summary>
    public class ServerWriteZigbeeFirmwareBlock : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new writing Zigbee firmware message with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for writing the firmware block</param>
        /// <param name="blockData">The firmware block data to write</param>
        public ServerWriteZigbeeFirmwareBlock(ISerialPortCommunicator communicator, byte[] blockData)
            : base(Enums.UsbDeviceCommandType.ServerWriteZigbeeFirmwareBlock, communicator)
        {
            // The array is stored by reference, and the property stays settable until sending.
            BlockData = blockData;
        }

        /// <summary>
        /// Represents the firmware block data for updating devices
        /// </summary>
        public byte[] BlockData { get; set; }

        /// <summary>
        /// The firmware block has no command text; the block data is sent as is.
        /// </summary>
        protected override string Command => string.Empty;

        /// <summary>
        /// Gets the serial message byte array
        /// </summary>
        protected override byte[] GetData()
        {
            // The block goes out exactly as given, with no prefix or terminator. A null block
            // makes ToByteArray return null.
            return BlockData;
        }
    }
}
