/*
 * Builds the beep command for one address, with only its command type and the base class's data.
 */
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerBeep : ZigbeeOldCommand
    {
        public ServerBeep(string destinationAddress) : base((int)IrTacticalCommandType.ServerBeep, destinationAddress)
        {
        }
    }
}
