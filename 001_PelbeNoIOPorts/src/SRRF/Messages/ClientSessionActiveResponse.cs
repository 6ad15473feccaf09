/*
 * Reports whether a device is in a session. Only a second data byte of exactly 1 sets IsInSession,
 * and the first byte is ignored.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientSessionActiveResponse : SrrfMessage
	{
		public ClientSessionActiveResponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.SessionActiveResponse)
		{
			IsInSession = data[1] == 1;
		}

		public bool IsInSession { get; private set; }
	}
}
