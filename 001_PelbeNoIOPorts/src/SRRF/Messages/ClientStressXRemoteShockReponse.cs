/*
 * Wraps the reply to a remote shock request and reads a 16-bit ShockLevel. WasSuccessful is true
 * for any nonzero level and false only for zero.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientStressXRemoteShockReponse : SrrfMessage
	{
		public ClientStressXRemoteShockReponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.StressXRemoteShockReponse)
		{
			ShockLevel = data.ToUInt16();
		}

		public ushort ShockLevel { get; private set; }

		public bool WasSuccessful => ShockLevel > 0;
	}
}
