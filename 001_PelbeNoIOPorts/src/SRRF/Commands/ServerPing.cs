/*
 * Pings the device at destinationAddress with a two-byte payload of zeros and names Ping as the
 * reply type.
 */
using PelbeNo.IO.Ports.SRRF.Commands;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
	public class ServerPing : SrrfCommand
	{
		public ServerPing(string destinationAddress) : base(destinationAddress, SrrfCommandType.Ping, SrrfMessageType.Ping)
		{
			
		}

		protected override byte[] GetData() => new byte[2];
	}
}
