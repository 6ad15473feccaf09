/*
 * Writes laser set followed by the mode's integer value and a carriage return.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerWriteLaserSet : DeviceCommand
    {
        private IrLaserModuleMode? _mode;

        public ServerWriteLaserSet(IFentetroCommunicator communicator, IrLaserModuleMode? mode)
            : base(UsbDeviceCommandType.ServerWriteLaserSet, communicator)
        {
            _mode = mode;
        }

        protected override string Command
        {
            get
            {
                // A null mode formats as empty text, which leaves laser set, a space and the
                // carriage return.
                return string.Format("laser set {0}\r", (_mode.HasValue ? (int?)_mode.Value : null));
            }
        }
    }
}
