/*
 * Writes GUN_MAG_CAP followed by the magazine size, so a size of 30 gives GUN_MAG_CAP 30 and a
 * carriage return.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerWriteMagazineCapacity : DeviceCommand
    {
        private readonly int _magazineSize;

        public ServerWriteMagazineCapacity(IFentetroCommunicator communicator, int magazineSize)
            : base(UsbDeviceCommandType.ServerWriteMagazineCapacity, communicator)
        {
            _magazineSize = magazineSize;
        }

        protected override string Command
        {
            get { return string.Format("GUN_MAG_CAP {0}\r", _magazineSize); }
        }
    }
}
