/*
 * Queries the magazine ignore setting with mag_ignore alone; the write form adds 1 or 0.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestMagazineIgnore : DeviceCommand
    {
        public ServerRequestMagazineIgnore(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerRequestMagazineIgnore, communicator)
        {
        }

        protected override string Command
        {
            get { return "mag_ignore\r"; }
        }
    }
}
