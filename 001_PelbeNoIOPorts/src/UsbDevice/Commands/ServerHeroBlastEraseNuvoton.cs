/*
 * Sends the fixed line "MEMORY NUVOTON_ERASE_CHIP 1" with a carriage return; the command takes no
 * parameters.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastEraseNuvoton : DeviceCommand
    {
        public ServerHeroBlastEraseNuvoton(ISerialPortCommunicator communicator)
            : base(UsbDeviceCommandType.ServerHeroBlastEraseNuvoton, communicator)
        {
        }

        protected override string Command => "MEMORY NUVOTON_ERASE_CHIP 1\r";
    }
}
