/*
 * Queries magazine capacity with the bare GUN_MAG_CAP word; the write form appends the size.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestMagazineCapacity : DeviceCommand
    {
        public ServerRequestMagazineCapacity(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerRequestMagazineCapacity, communicator)
        {
        }

        protected override string Command
        {
            get { return "GUN_MAG_CAP\r"; }
        }
    }
}
