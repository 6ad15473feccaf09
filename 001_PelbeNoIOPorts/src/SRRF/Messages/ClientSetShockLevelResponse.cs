/*
 * Wraps the device's reply to a set-shock-level request. ToUInt16 decodes the two data bytes into
 * a 16-bit ShockLevel.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientSetShockLevelResponse : SrrfMessage
	{
		public ClientSetShockLevelResponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.SetShockLevelResponse)
		{
			ShockLevel = data.ToUInt16();
		}

		public ushort ShockLevel { get; private set; }
	}
}
