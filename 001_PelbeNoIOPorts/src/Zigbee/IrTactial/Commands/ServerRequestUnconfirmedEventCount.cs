/*
 * Builds the unconfirmed event count request for one address, with only its command type.
 */
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerRequestUnconfirmedEventCount : ZigbeeOldCommand
    {
        public ServerRequestUnconfirmedEventCount(string destinationAddress) : base((int)IrTacticalCommandType.ServerRequestUnconfirmedEventCount, destinationAddress)
        {
        }
    }
}
