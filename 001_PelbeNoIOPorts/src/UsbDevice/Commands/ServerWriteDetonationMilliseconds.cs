namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write detonation milliseconds command that is sent to the device
    /// </summary>
    public class ServerWriteDetonationMilliseconds : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerWriteDetonationMilliseconds command with provided communication method
        /// and detonation delay in milliseconds.
        /// </summary>
        /// <param name="communicator">The communication method for writing detonation milliseconds</param>
        /// <param name="milliseconds">The detonation delay in milliseconds</param>
        public ServerWriteDetonationMilliseconds(IFentetroCommunicator communicator, int milliseconds)
            : base(Enums.UsbDeviceCommandType.ServerWriteDetonationMilliseconds, communicator)
        {
            // The value is not validated; 1000 becomes "Detonation_MS 1000\r", and zero or a
            // negative value is sent unchanged.
            Milliseconds = milliseconds;
        }

        /// <summary>
        /// The detonation delay in milliseconds
        /// </summary>
        public int Milliseconds { get; }

        /// <summary>
        /// The command text for the write detonation milliseconds command
        /// </summary>
        protected override string Command => string.Format("Detonation_MS {0}\r", Milliseconds);
    }
}
