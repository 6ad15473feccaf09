/*
 * Decodes the concise V3 status reply: three 16-bit preload hashes, a status flag byte, then a
 * variable list of per-device issue entries running to the end of the payload. The offsets here
 * index PacketHailData, a base-class member, rather than the raw data list. Each entry becomes a
 * nested DeviceResponse, which the verbose variant also uses. PublishMessage sends the object on
 * EventHub.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
	public class ClientStatusResponseV3Concise : ZigbeeHailMessage
	{
		public ClientStatusResponseV3Concise(string sourceAddress, List<byte> data) : base(HailMessageType.ClientStatusResponseV3Concise, sourceAddress, data)
		{
			ColorPreloadHash = PacketHailData.ToUInt16(ColorPreloadHashDataPosition);
			RolesSet0PreloadHash = PacketHailData.ToUInt16(RolesSet0PreloadHashDataPosition);
			RolesSet1PreloadHash = PacketHailData.ToUInt16(RolesSet1PreloadHashDataPosition);
			StatusResponseFlag = (StatusResponseV3Flags)PacketHailData[StatusResponseFlagDataPosition];
			DeviceIssues = new List<DeviceResponse>();

			// Everything from offset 8 on is treated as two-byte entries, each a device type
			// followed by a flag byte.
			List<byte> responses = PacketHailData.Skip(DeviceIssuesDataPosition).ToList();
			for (int i = 0; i < responses.Count; i += sizeof(byte) + sizeof(byte))
			{
				// An odd trailing byte has no flags partner and is dropped; for example, five
				// bytes yield two entries.
				if (responses.Count <= i + 1)
				{
					// incomplete response list, likely never happen but just incase
					break;
				}

				// The device type is one byte here, unlike the 16-bit type fields in the other
				// status messages.
				DeviceType deviceType = (DeviceType)responses[i];
				DeviceResponseV3Flags flags = (DeviceResponseV3Flags)responses[i + 1];

				DeviceIssues.Add(new DeviceResponse(deviceType, flags));
			}
		}

		public ushort ColorPreloadHash { get; }
		public ushort RolesSet0PreloadHash { get; }
		public ushort RolesSet1PreloadHash { get; }
		public StatusResponseV3Flags StatusResponseFlag { get; }
		public bool IsSynced => StatusResponseFlag.HasFlag(StatusResponseV3Flags.IsSyncedToIce);
		public bool InGame => StatusResponseFlag.HasFlag(StatusResponseV3Flags.InGame);
		public List<DeviceResponse> DeviceIssues { get; }

		public override string ToString()
		{
			return $"{GetType().Name} (Id={Id}, ColorPreloadHash={ColorPreloadHash:X}, RolesSet0PreloadHash={RolesSet0PreloadHash:X}, RolesSet1PreloadHash={RolesSet1PreloadHash:X}, InGame={InGame}, IsSynced={IsSynced})";
		}

		public override void PublishMessage()
		{
			EventHub.Publish(this);
		}

		private const int ColorPreloadHashDataPosition = 1;
		private const int RolesSet0PreloadHashDataPosition = 3;
		private const int RolesSet1PreloadHashDataPosition = 5;
		private const int StatusResponseFlagDataPosition = 7;
		private const int DeviceIssuesDataPosition = 8;

		/// <summary>
		/// Pairs a device type with its V3 flag byte; the booleans each test a single flag with
		/// HasFlag.
		/// </summary>
		public class DeviceResponse
		{
			public DeviceResponse(DeviceType deviceType, DeviceResponseV3Flags flags)
			{
				DeviceType = deviceType;
				Flags = flags;
			}

			public DeviceType DeviceType { get; }
			public DeviceResponseV3Flags Flags { get; }

			public bool IsSender => Flags.HasFlag(DeviceResponseV3Flags.IsSender);
			public bool IsCommunicationDown => Flags.HasFlag(DeviceResponseV3Flags.IsCommunicationDown);
			public bool IsLowBattery => Flags.HasFlag(DeviceResponseV3Flags.IsLowBattery);
		}
	}
}
