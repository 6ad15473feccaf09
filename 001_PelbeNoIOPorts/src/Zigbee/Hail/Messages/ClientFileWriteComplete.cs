/*
 * Decodes a file-write completion reply: a one-byte session id at offset 5 followed by a 2-byte
 * success code at offsets 6 and 7.
 */
using System.IO;
using System.Collections.Generic;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientFileWriteComplete : ZigbeeHailMessage
    {
        public int debug;

        public ClientFileWriteComplete(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientFileWriteComplete, sourceAddress, data)
        {
            // The stream view starts at offset 5, so the reads proceed in order through the
            // payload, each advancing past the bytes it consumed.
            var stream = new MemoryStream(data.ToArray(), 5, data.Count - 5);
            var reader = new BinaryReader(stream);

            Session_Id = reader.ReadByte();
            Success_Code = reader.ReadUInt16_BE();
        }

        public byte   Session_Id   { get; }
        public ushort Success_Code { get; }

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
