using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
	/// <summary>
	/// ClientHostSyncRequest is an RF Event sent by a Device (client)
	/// to a Host (typically an Ice) to inform it about the Device.
	/// It includes the MAC Address and Software Version in the payload.
	/// 
	/// Structure:
	/// * DeviceType
	/// * SubType
	/// * Zigbee MAC Address (as sent out over the air)
	/// * Software Major Version
	/// * Software Minor Version
	/// * Software Modifier Version (1 char as ushort)
	/// </summary>
	public class ClientSyncRequest : BaseDeviceZigbeeHailMessage
	{
		/// <summary>
		/// The type and subtype are parsed inside the base-constructor call because the base needs
		/// them before this body runs. Both come from the same data, at bytes 5 and 7.
		/// </summary>
		public ClientSyncRequest(string sourceAddress, List<byte> data) : base(HailMessageType.ClientHostSyncRequest, sourceAddress, data, deviceType: (DeviceType)data.ToInt16(DeviceTypeDataPosition), subtype: (SubType)data.ToInt16(SubTypeDataPosition))
		{
			// A 4-byte address at bytes 9 to 12 pushes the version fields to 13 onward.
			ShortRangeRFAddress = data.ToUInt32(ShortRangeRFAddressDataPosition);

			MajorSoftwareVersion = data.ToInt16(MajorSoftwareVersionDataPosition);
			MinorSoftwareVersion = data.ToInt16(MinorSoftwareVersionDataPosition);
			// The modifier is read as a 2-byte string starting at byte 17, so the payload must
			// extend through byte 18.
			ModifierSoftwareVersion = data.ToString(ModifiedSoftwareVersionDataPosition, 2);
		}

		public short MajorSoftwareVersion { get; private set; }
		public short MinorSoftwareVersion { get; private set; }
		public string ModifierSoftwareVersion { get; private set; }

		public uint ShortRangeRFAddress { get; private set; }

		public override string ToString()
		{
			return $"{GetType().Name} (Id={Id}, DeviceType={DeviceType}, Version={MajorSoftwareVersion}.{MinorSoftwareVersion}.{ModifierSoftwareVersion})";
		}

		public override void PublishMessage()
		{
			EventHub.Publish(this);
		}

		private const int DeviceTypeDataPosition = 5;
		private const int SubTypeDataPosition = 7;
		private const int ShortRangeRFAddressDataPosition = 9;
		private const int MajorSoftwareVersionDataPosition = 13;
		private const int MinorSoftwareVersionDataPosition = 15;
		private const int ModifiedSoftwareVersionDataPosition = 17;
	}
}
