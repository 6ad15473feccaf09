using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Commands;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
	public class ServerStressXRemoteShockRequest : SrrfCommand
	{
		
		/// <summary>
		/// Static, so it is shared by every request and keyed by destination address. It is never
		/// cleared, so counts last for the life of the process.
		/// </summary>
		static readonly Dictionary<string, ushort> RollingHitCounter = new Dictionary<string, ushort>();


		public ServerStressXRemoteShockRequest(string destinationAddress) : base(destinationAddress, SrrfCommandType.StressXRemoteShockRequest, SrrfMessageType.StressXRemoteShockReponse, 300)
		{
			//the wearable tracks the amount of times remote shock was triggered through the serial port
			//and will ignore any duplciates, therefore we have to keep increasing the counter everytime
			//we send a shock event, and this shouldn't reset unless the wearable resets.

			if (!RollingHitCounter.ContainsKey(destinationAddress))
				RollingHitCounter.Add(destinationAddress, 0);

			// The first request to an address sends 1, and the counter wraps from 65535 back to 0.
			RollingHitCounter[DestinationAddress]++;
		}

		/// <summary>
		/// Reads the counter when the data is built, not when this request was created, so two
		/// requests to one address built before either is sent carry the same value.
		/// </summary>
		protected override byte[] GetData() => RollingHitCounter[DestinationAddress].GetBytes();
	}
}
