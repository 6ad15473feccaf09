/*
 * Base for IR tactical messages that adds a one-byte message type id to the source address and
 * data held by ZigbeeMessage.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial
{
    public abstract class ZigbeeOldMessage : ZigbeeMessage
    {
        protected ZigbeeOldMessage(byte id, string sourceAddress, IEnumerable<byte> data) : base(sourceAddress, data)
        {
            Id = id;
        }

        public byte Id { get; private set; }
    }
}
