/*
 * Version query command with no payload beyond the base command bytes, sent to the fixed
 * destination address.
 */
using PelbeNo.IO.Ports.Zigbee.LegacyPg.Enums;

namespace PelbeNo.IO.Ports.Zigbee.LegacyPg.Commands
{
    public class ServerQueryVersion : ZigbeeOldCommand
    {
        public ServerQueryVersion(ISerialPortCommunicator communicator)
            : base((byte) PgCommandType.ServerQueryVersion, "000000000000FFFF", communicator)
        {
        }
    }
}
