/*
 * Sends the fixed line "MEMORY SPIFI_VERIFY" with a carriage return, the same text
 * RequestSettingCommand builds for this type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastVerifySpifi : DeviceCommand
    {
        public ServerHeroBlastVerifySpifi(ISerialPortCommunicator communicator)
            : base(UsbDeviceCommandType.ServerHeroBlastVerifySpifi, communicator)
        {
        }

        protected override string Command => "MEMORY SPIFI_VERIFY\r";
    }
}
