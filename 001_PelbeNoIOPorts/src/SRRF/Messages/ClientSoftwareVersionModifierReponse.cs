/*
 * Wraps a reply that carries the software version modifier. ToUInt16 turns the two data bytes into
 * the 16-bit Modifier.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientSoftwareVersionModifierReponse : SrrfMessage
	{
		public ClientSoftwareVersionModifierReponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.SoftwareVersionModifierReponse)
		{
			Modifier = data.ToUInt16();
		}

		public ushort Modifier { get; private set; }
	}
}
