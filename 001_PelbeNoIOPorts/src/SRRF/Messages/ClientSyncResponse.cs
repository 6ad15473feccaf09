/*
 * Wraps a sync reply and casts the 16-bit data value straight to SyncResponse. Values the enum
 * doesn't name are kept as plain numbers.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientSyncResponse : SrrfMessage
	{
		public ClientSyncResponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.SyncResponse)
		{
			SyncResponse = (SyncResponse)data.ToUInt16();
		}

		public SyncResponse SyncResponse { get; private set; }
	}
}
