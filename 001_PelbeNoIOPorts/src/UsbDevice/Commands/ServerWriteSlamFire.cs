/*
 * Writes slamfire followed by 1 when enabled or 0 when not, then a carriage return.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerWriteSlamFire : DeviceCommand
    {
        private readonly bool _enabled;

        public ServerWriteSlamFire(IFentetroCommunicator communicator, bool enabled)
            : base(UsbDeviceCommandType.ServerWriteSlamFire, communicator)
        {
            _enabled = enabled;
        }

        protected override string Command
        {
            get { return "slamfire " + (_enabled ? "1" : "0") + "\r"; }
        }
    }
}
