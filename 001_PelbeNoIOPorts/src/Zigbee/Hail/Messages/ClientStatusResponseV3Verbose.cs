/*
 * Describes a verbose V3 status reply with two 16-bit preload hashes, a V3 status flag byte read
 * through IsSynced and InGame, and a device issue list built from the concise message's
 * DeviceResponse type. ToString prints the hashes in hex, and PublishMessage sends the object on
 * EventHub.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
	public class ClientStatusResponseV3Verbose : ZigbeeHailMessage
	{
		public ClientStatusResponseV3Verbose(string sourceAddress, List<byte> data) : base(HailMessageType.ClientStatusResponseV3Concise, sourceAddress, data)
		{
		}

		public short ColorPreloadHash { get; }
		public short RolesPreloadHash { get; }
		public StatusResponseV3Flags StatusResponseFlag { get; }
		public bool IsSynced => StatusResponseFlag.HasFlag(StatusResponseV3Flags.IsSyncedToIce);
		public bool InGame => StatusResponseFlag.HasFlag(StatusResponseV3Flags.InGame);
		public List<ClientStatusResponseV3Concise.DeviceResponse> DeviceIssues { get; }

		public override string ToString()
		{
			return $"{GetType().Name} (Id={Id}, ColorPreloadHash={ColorPreloadHash:X}, RolesPreloadHash={RolesPreloadHash:X}, InGame={InGame}, IsSynced={IsSynced})";
		}

		public override void PublishMessage()
		{
			EventHub.Publish(this);
		}

		/// <summary>
		/// The layout places two 16-bit hashes at 5 and 7, the flag byte at 9, and device entries
		/// from 10 onward.
		/// </summary>
		private const int ColorPreloadHashDataPosition = 5;
		private const int RolesPreloadHashDataPosition = 7;
		private const int StatusResponseFlagDataPosition = 9;
		private const int DeviceIssuesDataPosition = 10;
	}
}
