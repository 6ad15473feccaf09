/*
 * Sends lower-case "ammo_alarm" with a carriage return, while RequestSettingCommand sends
 * "AMMO_ALARM" for the same type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestAlarmAmmo : DeviceCommand
    {
        public ServerRequestAlarmAmmo(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerRequestAlarmAmmo, communicator)
        {
        }

        protected override string Command => "ammo_alarm\r";
    }
}
