/*
 * Decodes a synced-to-device reply whose 16-bit data value is a set of
 * SyncedToDeviceResponseFlags.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Messages
{
	public class ClientSyncedToDeviceResponse : SrrfMessage
	{
		public ClientSyncedToDeviceResponse(string destinationAddress, string sourceAddress, IList<byte> data) : base(destinationAddress, sourceAddress, data, SrrfMessageType.SyncedToDeviceResponse)
		{
			SyncedToDeviceFlag = (SyncedToDeviceResponseFlags)data.ToUInt16();
		}

		public SyncedToDeviceResponseFlags SyncedToDeviceFlag { get; private set; }

		/// <summary>
		/// HostSynced and VestAdapterThirdParty each test a single flag independently, so both,
		/// either or neither may be true.
		/// </summary>
		public bool HostSynced => SyncedToDeviceFlag.HasFlag(SyncedToDeviceResponseFlags.HostSynced);

		public bool VestAdapterThirdParty => SyncedToDeviceFlag.HasFlag(SyncedToDeviceResponseFlags.VestAdapterThirdParty);
	}
}
