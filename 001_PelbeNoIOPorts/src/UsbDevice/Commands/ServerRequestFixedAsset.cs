/*
 * Asks for the fixed asset value with the bare FIXED_ASSET word; the write form adds a number.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestFixedAsset : DeviceCommand
    {
        public ServerRequestFixedAsset(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerRequestFixedAsset, communicator)
        {
        }

        protected override string Command
        {
            get { return "FIXED_ASSET\r"; }
        }
    }
}
