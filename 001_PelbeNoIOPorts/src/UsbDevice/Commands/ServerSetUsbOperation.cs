namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write USB operation flag that is sent to the device.
    /// </summary>
    public class ServerSetUsbOperation : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerSetUsbOperation command with specified communication method and 
        /// USB operation flag
        /// </summary>
        /// <param name="communicator">The communication method for writing USB operation flag</param>
        /// <param name="usbOperationEnabled">The USB operation flag enabled state</param>
        public ServerSetUsbOperation(IFentetroCommunicator communicator, bool usbOperationEnabled)
            : base(Enums.UsbDeviceCommandType.ServerSetUsbOperation, communicator)
        {
            // The flag is settable after construction and is read when Command is built, so true
            // gives "usb_operation 1\r" and false gives "usb_operation 0\r".
            UsbOperationEnabled = usbOperationEnabled;
        }

        /// <summary>
        /// Represents the USB operation flag state
        /// </summary>
        public bool UsbOperationEnabled { get; set; }

        /// <summary>
        /// The command text for the USB operation flag writing command
        /// </summary>
        protected override string Command => string.Format("usb_operation {0}\r", UsbOperationEnabled ? 1 : 0);
    }
}
