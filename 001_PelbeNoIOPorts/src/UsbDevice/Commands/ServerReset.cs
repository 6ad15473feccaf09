using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request to reset local device
    /// </summary>
    public class ServerReset : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new reset message with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for resetting local device</param>
        /// <param name="softwareState">Represents the software state code </param>
        public ServerReset(IFentetroCommunicator communicator, SoftwareState softwareState)
            : base(UsbDeviceCommandType.ServerReset, communicator)
        {
            // The enum is written as its integer value, so a state whose underlying value is 1
            // produces "reset 1\r"; renumbering SoftwareState changes what the device receives.
            SoftwareState = softwareState;
        }

        /// <summary>
        /// Represents the software state parameter for the reset command
        /// </summary>
        public SoftwareState SoftwareState { get; private set; }

        /// <summary>
        /// Represents the reset command by providing software state parameter
        /// </summary>
        protected override string Command => string.Format("reset {0}\r", (int)SoftwareState);
    }
}
