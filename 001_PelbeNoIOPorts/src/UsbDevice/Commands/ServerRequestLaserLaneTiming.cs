/*
 * Reads lane timing with ir lane_time and no arguments; the write form adds a lane number and
 * milliseconds.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestLaserLaneTiming : DeviceCommand
    {
        public ServerRequestLaserLaneTiming(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerRequestLaserLaneTiming, communicator)
        {
        }

        protected override string Command
        {
            get { return "ir lane_time\r"; }
        }
    }
}
