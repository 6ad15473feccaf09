/*
 * Device command whose text is always the fixed GRAPHICS CONSOLE followed by a carriage return,
 * with no arguments.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerCoreGraphicsConsole : DeviceCommand
    {
        public ServerCoreGraphicsConsole(ISerialPortCommunicator communicator)
            : base(UsbDeviceCommandType.ServerCoreGraphicsConsole, communicator)
        {
        }

        protected override string Command
        {
            get { return "GRAPHICS CONSOLE\r"; }
        }
    }
}
