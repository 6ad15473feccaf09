/*
 * Builds the game statistics request for one address, with only its command type.
 */
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerRequestGameStatistics : ZigbeeOldCommand
    {
        public ServerRequestGameStatistics(string destinationAddress) : base((int)IrTacticalCommandType.ServerRequestGameStatistics, destinationAddress)
        {
        }
    }
}
