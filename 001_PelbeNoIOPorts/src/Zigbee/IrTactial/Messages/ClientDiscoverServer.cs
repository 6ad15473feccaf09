/*
 * Represents a device's server-discovery request, carrying nothing beyond the type id, source
 * address and bytes held by the base class.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public class ClientDiscoverServer : ZigbeeOldMessage
    {
        public ClientDiscoverServer(string sourceAddress, IEnumerable<byte> data) : base((byte) IrTacticalMessageType.ClientDiscoverServer, sourceAddress, data)
        {
        }
    }
}
