/*
 * Sends a mode to the device at destinationAddress. The payload is the bytes GetBytes produces
 * from Mode, and SetModeReponse is the reply type.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Commands;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
	public class ServerSetModeRequest : SrrfCommand
	{
		public ServerSetModeRequest(string destinationAddress, ushort mode) : base(destinationAddress, SrrfCommandType.SetModeRequest, SrrfMessageType.SetModeReponse)
		{
			Mode = mode;
		}

		public ushort Mode { get; private set; }

		protected override byte[] GetData() => Mode.GetBytes();
	}
}
