/*
 * Sends the fixed line "TOUCH STARTCAL 1" with a carriage return, matching RequestSettingCommand's
 * text for this command type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastStartCalibration : DeviceCommand
    {
        public ServerHeroBlastStartCalibration(ISerialPortCommunicator communicator)
            : base(UsbDeviceCommandType.ServerHeroBlastStartCalibration, communicator)
        {
        }

        protected override string Command => "TOUCH STARTCAL 1\r";
    }
}
