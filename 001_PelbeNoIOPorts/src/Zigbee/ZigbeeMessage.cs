/*
 * Base for received messages, holding the sender address and payload bytes. Both can be replaced
 * after construction.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.Zigbee
{
    public abstract class ZigbeeMessage : ISerialMessage
    {
        protected ZigbeeMessage(string sourceAddress, IEnumerable<byte> data)
        {
            SourceAddress = sourceAddress;
            Data = data;
        }
        public string SourceAddress { get; set; }
        public IEnumerable<byte> Data { get; set; }
    }
}
