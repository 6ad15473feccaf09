/*
 * Parses an integrity report from a raw hail payload and publishes the parsed object on EventHub.
 * The payload holds a result byte at offset 5, a missing-ID count byte at 6, and that many 16-bit
 * IDs packed from offset 7.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
	public class ClientCalnoNexGunIdIntegrityReport : ZigbeeHailMessage
	{
		public ClientCalnoNexGunIdIntegrityReport(string sourceAddress, List<byte> data) : base(HailMessageType.ClientCalnoNexGunIdIntegrityReport, sourceAddress, data)
		{
			IntegrityReport = (LoadMatchIntegrityReport)data[IntegrityResultDataPosition];
			MissingIdCount = data[MissingIdCountDataPosition];

			MissingIds = new List<short>();
			int offsetPosition = MissingIdsDataPosition;
			// The count is one byte, so there are at most 255 IDs; ID k is read at 7 + 2k, so a
			// count of 3 uses bytes 7 through 12.
			for (int i = 0; i < MissingIdCount; i++)
			{
				MissingIds.Add(data.ToInt16(offsetPosition));
				offsetPosition += sizeof(short);
			}
		}

		public LoadMatchIntegrityReport IntegrityReport { get; private set; }
		public byte MissingIdCount { get; private set; }
		public List<short> MissingIds { get; private set; }

		public override string ToString()
		{
			return $"{GetType().Name} (Id={Id}, Integrity={IntegrityReport}, MissingIdCount={MissingIdCount}, MissingIds={string.Join(",", MissingIds)})";
		}

		public override void PublishMessage()
		{
			EventHub.Publish(this);
		}

		private const int IntegrityResultDataPosition = 5;
		private const int MissingIdCountDataPosition = 6;
		private const int MissingIdsDataPosition = 7;
	}
}
