/*
 * Decodes a firmware verification reply with a session id at offset 5, an integrity report byte at
 * 6 and a missing-page count at 7. After these come three bytes per missing page, packed into one
 * value each.
 */
using System.IO;
using System.Collections.Generic;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientFirmwareVerifyResponse : ZigbeeHailMessage
    {

        public const int MAX_MISSING_COUNT = 29;

        public int debug;

        public ClientFirmwareVerifyResponse(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientFirmwareVerifyResponse, sourceAddress, data)
        {
            var stream = new MemoryStream(data.ToArray(), 5, data.Count - 5);
            var reader = new BinaryReader(stream);

            Session_Id = reader.ReadByte();
            Integrity_Report = (Enums.LoadMatchIntegrityReport)reader.ReadByte();

            // A count of zero yields an empty Missing_Pages array rather than null.
            var missingPageCount = reader.ReadByte();

            Missing_Pages = new uint[missingPageCount];
            for(int i=0; i<missingPageCount; i++)
            {
                // The three bytes fill the top three bytes of the value, and the final shift
                // leaves the low byte zero, so bytes 0x00, 0x01, 0x02 give 0x00010200.
                uint missing = reader.ReadByte();

                missing <<= 8;
                missing  |= reader.ReadByte();

                missing <<= 8;
                missing  |= reader.ReadByte();
                missing <<= 8;

                Missing_Pages[i] = missing;
            }
        }

        public byte Session_Id { get; }
        public Enums.LoadMatchIntegrityReport Integrity_Report { get; }
        public uint[] Missing_Pages { get; }

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
