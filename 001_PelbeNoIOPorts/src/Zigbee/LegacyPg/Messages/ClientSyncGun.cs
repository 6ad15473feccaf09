/*
 * Message 107: carries only its source address and raw payload.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.IrTactial;

namespace PelbeNo.IO.Ports.Zigbee.LegacyPg.Messages
{
    public class ClientSyncGun : ZigbeeOldMessage
    {
        public ClientSyncGun(string sourceAddress, IEnumerable<byte> data) : base(107, sourceAddress, data)
        {
        }
    }
}
