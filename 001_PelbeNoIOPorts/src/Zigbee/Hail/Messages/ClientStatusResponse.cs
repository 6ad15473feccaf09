/*
 * Decodes a status reply in which the device reports its own type and software version, the type
 * and RF address of its host, and a status flag byte. Fields are read at fixed offsets from 5 to
 * 23. The derived properties Version, VersionString, IsSynced and the flag readers compute from
 * the stored values on each access. PublishMessage sends the object on EventHub.
 */
using System.Collections.Generic;
using System.Globalization;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
	public class ClientStatusResponse : ZigbeeHailMessage
	{
		public ClientStatusResponse(string sourceAddress, List<byte> data) : base(HailMessageType.ClientStatusResponse, sourceAddress, data)
		{
			DeviceType = (DeviceType)data.ToInt16(DeviceTypeDataPosition);
			MajorSoftwareVersion = data.ToInt16(MajorSoftwareVersionDataPosition);
			MinorSoftwareVersion = data.ToInt16(MinorSoftwareVersionDataPosition);

			short modifier = data.ToInt16(ModifiedSoftwareVersionDataPosition);
			// The 16-bit value becomes one UTF-16 character, so the modifier is always a
			// one-character string; for example, 0x0061 gives "a".
			ModifierSoftwareVersion = ((char)modifier).ToString(CultureInfo.InvariantCulture);

			// Formatted as uppercase hex without leading zeros; an all-ones value gives
			// FFFFFFFFFFFFFFFF, which IsSynced treats as having no host.
			HostAddress = data.ToInt64(HostDeviceAddressDataPosition).ToString("X");
			HostDeviceType = (DeviceType)data.ToInt16(HostDeviceTypeDataPosition);
			StatusResponseFlag = (StatusResponseFlags)data[StatusResponseFlagDataPosition];
		}

		public short MajorSoftwareVersion { get; private set; }
		public short MinorSoftwareVersion { get; private set; }
		public string ModifierSoftwareVersion { get; private set; }
		public DeviceType DeviceType { get; private set; }
		/// <summary>
		/// System.Version rejects negative parts, so a negative major or minor read from the
		/// payload throws here on access, not in the constructor.
		/// </summary>
		public System.Version Version => new System.Version(MajorSoftwareVersion, MinorSoftwareVersion);

		public string VersionString => string.IsNullOrEmpty(ModifierSoftwareVersion) ? $"{MajorSoftwareVersion}.{MinorSoftwareVersion}" : $"{MajorSoftwareVersion}.{MinorSoftwareVersion}.{ModifierSoftwareVersion}";
		public string HostAddress { get; private set; }
		public DeviceType HostDeviceType { get; private set; }
		public bool IsSynced => !string.IsNullOrEmpty(HostAddress) && HostAddress != "FFFFFFFFFFFFFFFF";

		public StatusResponseFlags StatusResponseFlag { get; private set; }
		public bool InGame => StatusResponseFlag.HasFlag(StatusResponseFlags.InGame);
		public bool SyncedHeadbandComsDown => StatusResponseFlag.HasFlag(StatusResponseFlags.SyncedHeadbandComsDown);

		public override string ToString()
		{
			return $"{GetType().Name} (Id={Id}, DeviceType={DeviceType}, Version={Version}, HostDeviceType={HostDeviceType}, InGame={InGame}, HeadbandDown={SyncedHeadbandComsDown})";
		}

		public override void PublishMessage()
		{
			EventHub.Publish(this);
		}

		// ClientStatusResponse is a bit odd in that we do not receive out device (DeviceType/SubType/RFAddress) but we
		// receive the RF Address of the host's command sender and the sender's DeviceType.
		private const int DeviceTypeDataPosition = 5;
		private const int MajorSoftwareVersionDataPosition = 7;
		private const int MinorSoftwareVersionDataPosition = 9;
		private const int ModifiedSoftwareVersionDataPosition = 11;
		/// <summary>
		/// The host address is 8 bytes (13 to 20), so the host type follows at 21 and the flag byte
		/// at 23.
		/// </summary>
		private const int HostDeviceAddressDataPosition = 13;
		private const int HostDeviceTypeDataPosition = 21;
		private const int StatusResponseFlagDataPosition = 23;
	}
}
