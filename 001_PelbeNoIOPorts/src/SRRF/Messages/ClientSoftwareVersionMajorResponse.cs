/*
 * Wraps a reply that carries the major part of the software version. ToUInt16 turns the two data
 * bytes into MajorVersion.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientSoftwareVersionMajorResponse : SrrfMessage
	{
		public ClientSoftwareVersionMajorResponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.SoftwareVersionMajorResponse)
		{
			MajorVersion = data.ToUInt16();
		}

		public ushort MajorVersion { get; private set; }
	}
}
