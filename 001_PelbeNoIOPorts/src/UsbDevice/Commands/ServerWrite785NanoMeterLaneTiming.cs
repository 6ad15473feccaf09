/*
 * Writes one lane's timing as ir lane_time, the lane number and the milliseconds, separated by
 * spaces. For example, lane 2 with 150 ms gives ir lane_time 2 150 followed by a carriage return.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerWrite785NanoMeterLaneTiming : DeviceCommand
    {
        private readonly int _laneNumber;
        private readonly int _laneTimingMs;

        public ServerWrite785NanoMeterLaneTiming(IFentetroCommunicator communicator, int laneNumber, int laneTimingMs)
            : base(UsbDeviceCommandType.ServerWriteLaserLaneTiming, communicator)
        {
            _laneNumber = laneNumber;
            _laneTimingMs = laneTimingMs;
        }

        protected override string Command
        {
            get
            {
                return string.Format("ir lane_time {0} {1}\r",
                    _laneNumber, _laneTimingMs);
            }
        }
    }
}
