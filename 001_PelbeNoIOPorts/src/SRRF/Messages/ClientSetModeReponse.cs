/*
 * Wraps the device's reply to a set-mode request. ToUInt16 reads the two data bytes as a 16-bit
 * Mode.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientSetModeReponse : SrrfMessage
	{
		public ClientSetModeReponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.SetModeReponse)
		{
			Mode = data.ToUInt16();
		}

		public ushort Mode { get; private set; }
	}
}
