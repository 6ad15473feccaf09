/*
 * Decodes the countdown in a start-session reply. The 16-bit value counts 10 ms units, so 500
 * gives 5000 ms, a five-second TimeSpan, and the maximum is 655,350 ms.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientStartSessionResponse : SrrfMessage
	{
		public ClientStartSessionResponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.StartSessionResponse)
		{
			CountDownRemainigMilliseconds = data.ToUInt16() * 10;
		}

		public int CountDownRemainigMilliseconds { get; private set; }

		public TimeSpan CountDownRemaining => TimeSpan.FromMilliseconds(CountDownRemainigMilliseconds);
	}
}
