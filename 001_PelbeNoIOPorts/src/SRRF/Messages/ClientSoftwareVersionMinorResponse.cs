/*
 * Wraps a reply that carries the minor part of the software version. ToUInt16 turns the two data
 * bytes into MinorVersion.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientSoftwareVersionMinorResponse : SrrfMessage
	{
		public ClientSoftwareVersionMinorResponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.SoftwareVersionMinorResponse)
		{
			MinorVersion = data.ToUInt16();
		}

		public ushort MinorVersion { get; private set; }
	}
}
