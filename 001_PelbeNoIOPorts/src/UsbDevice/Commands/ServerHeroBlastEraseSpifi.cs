/*
 * Sends the fixed line "MEMORY SPIFI_ERASE_CHIP 1" with a carriage return; it takes nothing but
 * the communicator.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastEraseSpifi : DeviceCommand
    {
        public ServerHeroBlastEraseSpifi(ISerialPortCommunicator communicator)
            : base(UsbDeviceCommandType.ServerHeroBlastEraseSpifi, communicator)
        {
        }

        protected override string Command => "MEMORY SPIFI_ERASE_CHIP 1\r";
    }
}
