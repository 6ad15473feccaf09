/*
 * Wraps an AmoutOfTimesHit packet from a device. ToUInt16 reads its two data bytes as a 16-bit
 * count, which is exposed as AmoutOfTimesShot.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientAmountOfTimesShotResponse : SrrfMessage
	{
		public ClientAmountOfTimesShotResponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.AmoutOfTimesHit)
		{
			AmoutOfTimesShot = data.ToUInt16();
		}

		public ushort AmoutOfTimesShot { get; private set; }
	}
}
