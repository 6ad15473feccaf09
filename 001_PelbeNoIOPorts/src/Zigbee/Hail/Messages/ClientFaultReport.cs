/*
 * Decodes a client fault report holding a single 4-byte fault code at offset 5.
 */
using System.Collections.Generic;
using System.IO;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientFaultReport : ZigbeeHailMessage
    {
        public uint FaultCode;

        public ClientFaultReport(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientFaultReport, sourceAddress, data)
        {
            // There is no length check here: fewer than 5 bytes makes the MemoryStream constructor
            // throw, and the fault code needs bytes 5 to 8.
            var stream = new MemoryStream(data.ToArray(), 5, data.Count - 5);
            var reader = new BinaryReader(stream);

            FaultCode = reader.ReadUInt32_BE();
        }

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
