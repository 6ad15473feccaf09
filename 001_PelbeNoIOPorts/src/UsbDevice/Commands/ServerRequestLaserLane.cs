/*
 * Reads the lane selection with ir lane_select and no number; the write form appends the lane
 * value.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestLaserLane : DeviceCommand
    {
        public ServerRequestLaserLane(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerRequestLaserLane, communicator)
        {
        }

        protected override string Command
        {
            get { return "ir lane_select\r"; }
        }
    }
}
