/*
 * Reads the slamfire setting with the word slamfire alone; the write form adds 1 or 0.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestSlamFire : DeviceCommand
    {
        public ServerRequestSlamFire(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerRequestSlamFire, communicator)
        {
        }

        protected override string Command
        {
            get { return "slamfire\r"; }
        }
    }
}
