/*
 * Sends lower-case "settings 8" with a carriage return, while RequestSettingCommand sends
 * upper-case "SETTINGS 8" for the same type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastUsbOperationToggle : DeviceCommand
    {
        public ServerHeroBlastUsbOperationToggle(ISerialPortCommunicator communicator)
            : base(UsbDeviceCommandType.ServerHeroBlastUsbOperationToggle, communicator)
        {
        }

        protected override string Command => "settings 8\r";
    }
}
