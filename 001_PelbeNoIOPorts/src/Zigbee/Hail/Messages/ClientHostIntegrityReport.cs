/*
 * Decodes a host integrity report: a result byte at offset 5, two counts at 6 and 7, and then two
 * back-to-back lists of 2-byte values, missing entities first and missing ids after. Any reported
 * missing item overrides the result byte.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientHostIntegrityReport : ZigbeeHailMessage
    {
        private const int IntegrityResultDataPosition = 5;
        private const int MissingEntitiesCountDataPosition = 6;
        private const int MissingIdsCountDataPosition = 7;
        private const int MissindIdsDataPosition = 8;

        public ClientHostIntegrityReport(string sourceAddress, List<byte> data) : base(HailMessageType.ClientHostIntegrityReport, sourceAddress, data)
        {
            // Created before parsing, so both lists are empty rather than null when their counts
            // are zero.
            MissingEntities = new List<short>();
            MissingIds = new List<short>();
            IntegrityReport = (LoadMatchIntegrityReport)data[IntegrityResultDataPosition];
            MissingEntitiesCount = data[MissingEntitiesCountDataPosition];
            MissingIdsCount = data[MissingIdsCountDataPosition];

            // One cursor runs through both lists, so the id list begins where the entity list
            // ends. With counts 2 and 1, the entities sit at 8 and 10 and the id at 12.
            var currentDataPosition = MissindIdsDataPosition;

            for (var i = 0; i < MissingEntitiesCount; i++)
            {
                MissingEntities.Add(data.ToInt16(currentDataPosition));
                currentDataPosition += 2;
            }

            for (var i = 0; i < MissingIdsCount; i++)
            {
                MissingIds.Add(data.ToInt16(currentDataPosition));
                currentDataPosition += 2;
            }

            // Forces HaveNotReceivedAllRecords whenever anything is listed, even if the device
            // sent a different result; with both counts at 0, the byte at offset 5 stands.
            if (MissingEntitiesCount > 0 || MissingIdsCount > 0)
            {
                IntegrityReport = LoadMatchIntegrityReport.HaveNotReceivedAllRecords;
            }
        }

        public LoadMatchIntegrityReport IntegrityReport { get; set; }
        public int MissingEntitiesCount { get; }
        public int MissingIdsCount { get; }
        public List<short> MissingEntities { get; private set; }
        public List<short> MissingIds { get; set; }

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
