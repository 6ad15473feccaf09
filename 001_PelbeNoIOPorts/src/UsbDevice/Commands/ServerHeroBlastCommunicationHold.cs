/*
 * Internal command that sends the fixed text "BOOT" followed by a carriage return.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    internal class ServerHeroBlastCommunicationHold : DeviceCommand
    {
        public ServerHeroBlastCommunicationHold(ISerialPortCommunicator communicator)
            : base(UsbDeviceCommandType.ServerHeroBlastCommunicationHold, communicator)
        {
        }

        protected override string Command => $"BOOT\r";
    }
}
