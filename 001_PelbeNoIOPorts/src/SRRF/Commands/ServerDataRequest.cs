/*
 * Asks the device at destinationAddress for data. The two-byte payload is 0x00 followed by
 * RequiredResponseType cast to a byte.
 */
using PelbeNo.IO.Ports.SRRF.Commands;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
	public class ServerDataRequest : SrrfCommand
	{
		public ServerDataRequest(string destinationAddress, SrrfMessageType dataRequested) : base(destinationAddress, SrrfCommandType.DataRequest, dataRequested)
		{
			
		}

		protected override byte[] GetData() => new byte[2] {0x00, (byte)RequiredResponseType};
	}
}
