/*
 * Decodes the client's notice that a firmware commit is beginning; its only field is the one-byte
 * session id at offset 5.
 */
using System.IO;
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientFirmwareBeginningCommit : ZigbeeHailMessage
    {
        public int debug;

        public ClientFirmwareBeginningCommit(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientFirmwareBeginningCommit, sourceAddress, data)
        {
            // The reader's view skips the first 5 bytes, so its first byte is offset 5 of the
            // message.
            var stream = new MemoryStream(data.ToArray(), 5, data.Count - 5);
            var reader = new BinaryReader(stream);

            Session_Id = reader.ReadByte();
        }

        public byte Session_Id { get; }

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
