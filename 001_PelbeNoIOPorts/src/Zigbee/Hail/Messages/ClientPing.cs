/*
 * Parses a ping that carries a 16-bit count at offset 5 and publishes it on EventHub.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
	public class ClientPing : ZigbeeHailMessage
	{
		public ClientPing(string sourceAddress, List<byte> data) : base(HailMessageType.ClientPing, sourceAddress, data)
		{
			PingCount = data.ToInt16(PingCountDataPosition);
			// Replies at once, from inside the constructor, with a ServerPing to the sender
			// carrying the count minus one, so 3 is answered with 2; a zero or negative count ends
			// the exchange without a reply.
			if (PingCount > 0)
			{
				ServerPing ping = new ServerPing(sourceAddress, (short)(PingCount - 1));
				ping.Send();
			}
		}

		public short PingCount { get; set; }

		public override string ToString()
		{
			return $"{GetType().Name} (Id={Id}, PingCount={PingCount})";
		}

		public override void PublishMessage()
		{
			EventHub.Publish(this);
		}

		private const int PingCountDataPosition = 5;
	}
}
