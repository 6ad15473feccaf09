/*
 * Builds the standby command for one address, with only its command type.
 */
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerStandby : ZigbeeOldCommand
    {
        public ServerStandby(string destinationAddress) : base((int)IrTacticalCommandType.ServerStandby, destinationAddress)
        {
        }
    }
}
