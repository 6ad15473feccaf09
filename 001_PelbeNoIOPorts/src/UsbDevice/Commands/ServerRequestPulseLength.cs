namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to read 785nm pulse length.
    /// </summary>
    public class ServerRequestPulseLength : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerRequestPulseLength command with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for retrieving pulse length</param>
        public ServerRequestPulseLength(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerRequestPulseLength, communicator)
        {
        }

        /// <summary>
        /// The command text for the 785nm pulse length retrieval command
        /// </summary>
        protected override string Command => "785nm_pulse_length\r";
    }
}
