namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write detonation frequency milliseconds command that is sent to the device
    /// </summary>
    public class ServerWriteDetonationFrequencyMilliseconds : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerWriteDetonationFrequencyMilliseconds command with provided communication method
        /// and detonation frequency delay in milliseconds.
        /// </summary>
        /// <param name="communicator">The communication method for writing detonation frequency milliseconds</param>
        /// <param name="milliseconds">The detonation frequency delay in milliseconds</param>
        public ServerWriteDetonationFrequencyMilliseconds(IFentetroCommunicator communicator, int milliseconds)
            : base(Enums.UsbDeviceCommandType.ServerWriteDetonationFrequencyMilliseconds, communicator)
        {
            // The value is not validated and is formatted with the current culture, so 250 becomes
            // "Detonation_Freq_MS 250\r" and a negative delay is sent unchanged.
            Milliseconds = milliseconds;
        }

        /// <summary>
        /// The detonation frequency delay in milliseconds
        /// </summary>
        public int Milliseconds { get; }

        /// <summary>
        /// The command text for the write detonation frequency milliseconds command
        /// </summary>
        protected override string Command => string.Format("Detonation_Freq_MS {0}\r", Milliseconds);
    }
}
