/*
 * Requests the stored name with the bare word name; the write form appends the new name.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestName : DeviceCommand
    {
        public ServerRequestName(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerRequestName, communicator)
        {
        }

        protected override string Command
        {
            get { return "name\r"; }
        }
    }
}
