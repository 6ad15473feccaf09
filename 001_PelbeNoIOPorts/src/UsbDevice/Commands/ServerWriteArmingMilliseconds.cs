namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write arming milliseconds command that is sent to the device
    /// </summary>
    public class ServerWriteArmingMilliseconds : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerWriteArmingMilliseconds command with provided communication method
        /// and Arming delay in milliseconds.
        /// </summary>
        /// <param name="communicator">The communication method for writing arming milliseconds</param>
        /// <param name="milliseconds">The arming delay in milliseconds</param>
        public ServerWriteArmingMilliseconds(IFentetroCommunicator communicator, int milliseconds)
            : base(Enums.UsbDeviceCommandType.ServerWriteArmingMilliseconds, communicator)
        {
            // The value is not range checked; a negative number is formatted as is, for example
            // "Arming_MS -5\r". string.Format uses the current culture.
            Milliseconds = milliseconds;
        }

        /// <summary>
        /// The arming delay in milliseconds
        /// </summary>
        public int Milliseconds { get; }

        /// <summary>
        /// The command text for the write arming milliseconds command
        /// </summary>
        protected override string Command => string.Format("Arming_MS {0}\r", Milliseconds);
    }
}
