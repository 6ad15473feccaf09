/*
 * Sends the fixed line "INFO" with a carriage return, the same text RequestSettingCommand maps for
 * ServerInfo.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerInfoCommand : DeviceCommand
    {
        public ServerInfoCommand(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerInfo, communicator)
        {
        }

        protected override string Command => "INFO\r";
    }
}
