namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write recovery milliseconds command that is sent to the device
    /// </summary>
    public class ServerWriteRecoveryMilliseconds : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerWriteRecoveryMilliseconds command with provided communication method
        /// and recovery delay in milliseconds.
        /// </summary>
        /// <param name="communicator">The communication method for writing recovery milliseconds</param>
        /// <param name="milliseconds">The recovery delay in milliseconds</param>
        public ServerWriteRecoveryMilliseconds(IFentetroCommunicator communicator, int milliseconds)
            : base(Enums.UsbDeviceCommandType.ServerWriteRecoveryMilliseconds, communicator)
        {
            // The value is not validated and is formatted with the current culture; 500 becomes
            // "Recovery_MS 500\r", and a negative delay is sent unchanged.
            Milliseconds = milliseconds;
        }

        /// <summary>
        /// The recovery delay in milliseconds
        /// </summary>
        public int Milliseconds { get; }

        /// <summary>
        /// The command text for the write local device post detonation amount of time command, where the amount
        /// of time is represented in milliseconds.
        /// </summary>
        protected override string Command => string.Format("Recovery_MS {0}\r", Milliseconds);
    }
}
