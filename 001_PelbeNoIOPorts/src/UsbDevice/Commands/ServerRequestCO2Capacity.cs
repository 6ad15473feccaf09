/*
 * Sends lower-case "mag_ammo_cap" with a carriage return, while RequestSettingCommand maps this
 * type to "MAG_AMMO_CAP".
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestCO2Capacity : DeviceCommand
    {
        public ServerRequestCO2Capacity(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerRequestConsoleCO2Capacity, communicator)
        {
        }

        protected override string Command => "mag_ammo_cap\r";
    }
}
