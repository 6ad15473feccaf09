/*
 * Represents a Ping packet from a device. ToUInt16 reads its two data bytes into PingAmount.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientPing : SrrfMessage
	{
		public ClientPing(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.Ping)
		{
			PingAmount = data.ToUInt16();
		}

		public ushort PingAmount { get; private set; }
	}
}
