/*
 * Command with no payload of its own that starts a firmware update, sent to the fixed destination
 * address.
 */
using PelbeNo.IO.Ports.Zigbee.LegacyPg.Enums;

namespace PelbeNo.IO.Ports.Zigbee.LegacyPg.Commands
{
    public class ServerStartFirmwareUpdate : ZigbeeOldCommand
    {
        public ServerStartFirmwareUpdate(ISerialPortCommunicator communicator)
            : base((byte) PgCommandType.ServerStartFirmwareUpdate, "000000000000FFFF", communicator)
        {
        }
    }
}
