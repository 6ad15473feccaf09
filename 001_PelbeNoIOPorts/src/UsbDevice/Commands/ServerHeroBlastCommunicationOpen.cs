/*
 * Internal command that sends "FRONT_MCU OPEN 2" with a carriage return, the same text
 * RequestSettingCommand builds for this type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    internal class ServerHeroBlastCommunicationOpen : DeviceCommand
    {
        public ServerHeroBlastCommunicationOpen(ISerialPortCommunicator communicator)
            : base(UsbDeviceCommandType.ServerHeroBlastCommunicationOpen, communicator)
        {
        }

        protected override string Command => "FRONT_MCU OPEN 2\r";
    }
}
