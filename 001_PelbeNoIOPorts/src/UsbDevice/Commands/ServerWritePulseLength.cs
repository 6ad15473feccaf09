namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write 785nm_Pulse_Length command that is sent to the device.
    /// </summary>
    public class ServerWritePulseLength : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerWritePulseLength command with specified communication method and pulse length.
        /// </summary>
        /// <param name="communicator">The communication method for writing pulse length</param>
        /// <param name="pulseLength">The pulse length that will be set on the device</param>
        public ServerWritePulseLength(IFentetroCommunicator communicator, int pulseLength)
            : base(Enums.UsbDeviceCommandType.ServerWritePulseLength, communicator)
        {
            // The text is fixed at construction, so 40 always yields "785NM_PULSE_LENGTH 40\r".
            // The keyword is upper case here but lower case in the read request.
            Command = string.Format("785NM_PULSE_LENGTH {0}\r", pulseLength);
        }

        /// <summary>
        /// The command text for the 785nm pulse length writing command
        /// </summary>
        protected sealed override string Command { get; }
    }
}
