/*
 * Writes the lane selection as ir lane_select followed by the integer value of the given
 * LaserLaneType, then a carriage return.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerWrite785NanoMeterLane : DeviceCommand
    {
        private readonly LaserLaneType _type;

        public ServerWrite785NanoMeterLane(IFentetroCommunicator communicator, LaserLaneType type)
            : base(UsbDeviceCommandType.ServerWriteLaserLane, communicator)
        {
            _type = type;
        }

        protected override string Command
        {
            get { return string.Format("ir lane_select {0}\r", ((int)_type)); }
        }
    }
}
