/*
 * Wraps a HardwareVersionResponse packet and turns its two data bytes into a 16-bit
 * HardwareVersion with ToUInt16. The byte order is the one that extension uses.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientHardwareVersionResponse : SrrfMessage
	{
		public ClientHardwareVersionResponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.HardwareVersionResponse)
		{
			HardwareVersion = data.ToUInt16();
		}

		public ushort HardwareVersion { get; private set; }
	}
}
