/*
 * Device command with the fixed text usb_operation followed by a carriage return and no arguments.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestUsbOperation : DeviceCommand
    {
        public ServerRequestUsbOperation(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerRequestUsbOperation, communicator)
        {
        }

        protected override string Command
        {
            get { return "usb_operation\r"; }
        }
    }
}
