namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to set local Id that is sent to the device
    /// </summary>
    public class ServerWriteLocalIdCommand : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new set local Id command with specified communication method and local Id
        /// </summary>
        /// <param name="communicator">The communication method for writing local Id</param>
        /// <param name="localId">The local Id number assigned</param>
        public ServerWriteLocalIdCommand(IFentetroCommunicator communicator, short localId)
            : base(Enums.UsbDeviceCommandType.ServerSetLocalId, communicator)
        {
            // The id is stored as given and only turned into text when Command is read;
            // string.Join puts a space before the carriage return, so 7 becomes "Local_Id 7 \r".
            LocalId = localId;
        }

        /// <summary>
        /// Represents the set local Id command by providing the local Id parameter
        /// </summary>
        protected override string Command => string.Join(" ", new object[] { "Local_Id", LocalId, "\r" });

        /// <summary>
        /// The Id number assigned by the server for the device
        /// </summary>
        private short LocalId { get; }
    }
}
