/*
 * Sets the shock level on the device at destinationAddress. The 16-bit level becomes the payload
 * through GetBytes, and SetShockLevelResponse is named as the reply type.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Commands;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
	public class ServerSetShockLevel : SrrfCommand
	{
		public ServerSetShockLevel(string destinationAddress, ushort shockLevel) : base(destinationAddress, SrrfCommandType.SetShockLevelRequest, SrrfMessageType.SetShockLevelResponse)
		{
			ShockLevel = shockLevel;
		}

		public ushort ShockLevel { get; private set; }

		protected override byte[] GetData() => ShockLevel.GetBytes();
	}
}
