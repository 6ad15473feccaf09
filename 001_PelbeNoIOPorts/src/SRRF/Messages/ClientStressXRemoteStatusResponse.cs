/*
 * Decodes a status packet. The first data byte is the heart rate, used as is, and the second is a
 * StressXStatus flag set.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientStressXRemoteStatusResponse : SrrfMessage
	{
		public ClientStressXRemoteStatusResponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.StressXStatusResponse)
		{
			HeartRate			= data[0];
			StressXStatus		= (StressXStatus)data[1];
		}

		public byte HeartRate { get; private set; }

		public StressXStatus StressXStatus { get; private set; }

		/// <summary>
		/// Each of these properties tests one flag with HasFlag, so several can be true at once;
		/// for example, a status may show both in session and low battery.
		/// </summary>
		public bool WasHit => StressXStatus.HasFlag(StressXStatus.WasHit);

		public bool ShockingEffect => StressXStatus.HasFlag(StressXStatus.ShockingEffect);

		public bool LowBattery => StressXStatus.HasFlag(StressXStatus.LowBattery);

		public bool InSesison => StressXStatus.HasFlag(StressXStatus.InSesison);

		public bool InSyncMode => StressXStatus.HasFlag(StressXStatus.InSyncMode);
	}
}
