/*
 * Builds the accept-client command for one address; it sets only the command type and keeps the
 * base class's data.
 */
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerAcceptClient : ZigbeeOldCommand
    {
        public ServerAcceptClient(string destinationAddress) : base((int)IrTacticalCommandType.ServerAcceptClient, destinationAddress)
        {
        }
    }
}
