/*
 * Writes FIXED_ASSET followed by the stored short and a carriage return, so a value of 500 gives
 * FIXED_ASSET 500.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerWriteFixedAsset : DeviceCommand
    {
        private readonly short _timeoutMilliseconds;

        public ServerWriteFixedAsset(IFentetroCommunicator communicator, short timeoutMilliseconds)
            : base(UsbDeviceCommandType.ServerWriteFixedAsset, communicator)
        {
            _timeoutMilliseconds = timeoutMilliseconds;
        }

        protected override string Command
        {
            get { return string.Format("FIXED_ASSET {0}\r", _timeoutMilliseconds); }
        }
    }
}
