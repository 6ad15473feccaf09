/*
 * Erases one SPIFI sector by number. The sector is written in decimal with no range check, so
 * sector 12 gives "MEMORY SPIFI_ERASE_SECTOR 12\r".
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerEraseSpifiSectorDeviceCommand : DeviceCommand
    {
        private readonly int _sector;

        public ServerEraseSpifiSectorDeviceCommand(IFentetroCommunicator communicator, int sector)
            : base(UsbDeviceCommandType.ServerEraseSpifiSectorDeviceCommand, communicator)
        {
            _sector = sector;
        }

        protected override string Command => string.Format("MEMORY SPIFI_ERASE_SECTOR {0}\r", _sector);
    }
}
