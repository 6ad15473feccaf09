/*
 * Message 114: a request carrying nothing beyond its source address and raw payload.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.IrTactial;

namespace PelbeNo.IO.Ports.Zigbee.LegacyPg.Messages
{
    public class ClientRequestImageFrameCheckSequence : ZigbeeOldMessage
    {
        public ClientRequestImageFrameCheckSequence(string sourceAddress, IEnumerable<byte> data) : base(114, sourceAddress, data)
        {
        }
    }
}
