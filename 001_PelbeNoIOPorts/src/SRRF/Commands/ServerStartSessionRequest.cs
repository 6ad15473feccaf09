/*
 * Starts a session on the device at destinationAddress and sends the countdown as a 16-bit count
 * of 10 ms units. The address-only constructor sends zero.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Commands;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
	public class ServerStartSessionRequest : SrrfCommand
	{
		public ServerStartSessionRequest(string destinationAddress, int countDownRemainigMilliseconds) : base(destinationAddress, SrrfCommandType.StartSessionRequest, SrrfMessageType.StartSessionResponse)
		{
			// Integer division truncates, so 5000 ms becomes 500 and 1234 ms becomes 123. In an
			// unchecked context, 655,360 ms or more, or -10 ms or less, wraps when cast to ushort.
			CountDownRemainingTime = (ushort)(countDownRemainigMilliseconds / 10); //multiplied be 10 by the wearable
		}

		public ServerStartSessionRequest(string destinationAddress) : base(destinationAddress, SrrfCommandType.StartSessionRequest, SrrfMessageType.StartSessionResponse)
		{
			CountDownRemainingTime = 0;
		}

		public ushort CountDownRemainingTime { get; private set; }

		protected override byte[] GetData() => CountDownRemainingTime.GetBytes();
	}
}
