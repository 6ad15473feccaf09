/*
 * Writes mag_ignore followed by 1 or 0. The property can change after construction, and the text
 * always reflects its value at the moment it is read.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerWriteMagazineIgnore : DeviceCommand
    {
        public ServerWriteMagazineIgnore(IFentetroCommunicator communicator, bool magazineIgnoreEnabled)
            : base(UsbDeviceCommandType.ServerWriteMagazineIgnore, communicator)
        {
            MagazineIgnoreEnabled = magazineIgnoreEnabled;
        }

        public bool MagazineIgnoreEnabled { get; set; }

        protected override string Command
        {
            get { return "mag_ignore " + (MagazineIgnoreEnabled ? "1" : "0") + "\r"; }
        }
    }
}
