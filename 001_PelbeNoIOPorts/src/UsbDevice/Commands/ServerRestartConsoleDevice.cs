namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request to restart device
    /// </summary>
    public class ServerRestartConsoleDevice : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new console device request message with specified communication method
        /// </summary>
        /// <param name="communicator">The communication method for restarting the console device</param>
        public ServerRestartConsoleDevice(ISerialPortCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerRestartConsoleDevice, communicator)
        {
        }

        /// <summary>
        /// Represents the device restart console command
        /// </summary>
        protected override string Command => "reset 0\r";
    }
}
