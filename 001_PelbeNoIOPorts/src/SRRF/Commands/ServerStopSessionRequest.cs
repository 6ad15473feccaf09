/*
 * Asks the device at destinationAddress to stop its session and always sends termination code
 * zero. Unlike the other requests, it passes no reply type to the base.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Commands;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
	public class ServerStopSessionRequest : SrrfCommand
	{
		public ServerStopSessionRequest(string destinationAddress) : base(destinationAddress, SrrfCommandType.StopPlayerSessionRequest)
		{
			TerminationCode = 0;
		}

		public ushort TerminationCode { get; private set; }

		protected override byte[] GetData() => TerminationCode.GetBytes();
	}
}
