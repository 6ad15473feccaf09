/*
 * Decodes an integrity report for IR tactical ids: a result byte at offset 5, a count at 6, and
 * then that many 2-byte missing ids from offset 7.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientIrTacticalIdIntegrityReport : ZigbeeHailMessage
    {
        private const int IntegrityResultDataPosition = 5;
        private const int MissingIdCountDataPosition = 6;
        private const int MissingIdsDataPosition = 7;

        public ClientIrTacticalIdIntegrityReport(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientIrTacticalIdIntegrityReport, sourceAddress, data)
        {
            // Unlike ClientHostIntegrityReport, the result byte is kept as sent even when ids are
            // listed as missing.
            IntegrityReport = (LoadMatchIntegrityReport)data[IntegrityResultDataPosition];
            MissingIdCount = data[MissingIdCountDataPosition];
            MissingIds = new List<short>();
            var currentDataPosition = MissingIdsDataPosition;
            // With a count of 3 the ids are read at offsets 7, 9 and 11, so the message must be at
            // least 13 bytes long; a count of 0 leaves MissingIds empty.
            for (var i = 0; i < MissingIdCount; i++)
            {
                MissingIds.Add(data.ToInt16(currentDataPosition));
                currentDataPosition += 2;
            }
        }

        public LoadMatchIntegrityReport IntegrityReport { get; private set; }

        public byte MissingIdCount { get; private set; }

        public List<short> MissingIds { get; private set; }

        /// <summary>
        /// The missing ids are joined with commas, and an empty list shows as nothing after
        /// "MissingIds=".
        /// </summary>
        public override string ToString() => $"{GetType().Name} (Id={Id}, Integrity={IntegrityReport}, MissingIdCount={MissingIdCount}, MissingIds={string.Join(",", MissingIds)})";

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
