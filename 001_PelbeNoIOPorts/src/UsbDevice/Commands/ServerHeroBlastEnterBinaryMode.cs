/*
 * Sends "BINARY 1" and a carriage return, whereas RequestSettingCommand sends "BINARY" for this
 * type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastEnterBinaryMode : DeviceCommand
    {
        public ServerHeroBlastEnterBinaryMode(ISerialPortCommunicator communicator) : base(UsbDeviceCommandType.ServerHeroBlastEnterBinaryMode, communicator)
        {
        }

        protected override string Command => "BINARY 1\r";
    }
}
