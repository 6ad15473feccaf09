/*
 * Decodes a tactical status payload: a flag byte, health and heart rate as 16-bit values, then a
 * one-byte device count followed by fixed 10-byte per-device records. The constructor walks the
 * records in order, advancing an offset by the record size, and wraps each record in a private
 * DeviceStatus that callers see only through the IIrTacticalDeviceStatus interface. The flag byte
 * is kept whole and read through the boolean properties with HasFlag. ToString prints each device
 * as gun/CO2 magazine amounts, and PublishMessage sends the object to EventHub.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
	public class ClientIrTacticalStatus : ZigbeeHailMessage
	{
		public ClientIrTacticalStatus(string sourceAddress, List<byte> data) : base(HailMessageType.ClientIrTacticalStatus, sourceAddress, data)
		{
			StatusResponseFlag = (StatusResponseFlags)data[StatusResponseFlagDataPosition];
			Health = data.ToInt16(HealthDataPosition);
			HeartRate = data.ToInt16(HeartRateDataPosition);
			List<IIrTacticalDeviceStatus> devices = new List<IIrTacticalDeviceStatus>();
			// The count is a single byte, so there are 0 to 255 devices; zero leaves Devices as an
			// empty list.
			int numberOfDevices = data[NumberOfDevicesDataPosition];
			int offsetPosition = DevicesDataPosition;
			for (int i = 0; i < numberOfDevices; i++)
			{
				// Record layout: a 4-byte ID at +0, then shot count, gun magazine and CO2 magazine
				// at +4, +6 and +8.
				uint deviceId = data.ToUInt32(offsetPosition);
				short shotCount = data.ToInt16(offsetPosition + 4);
				short gunMagAmount = data.ToInt16(offsetPosition + 6);
				short co2MagAmount = data.ToInt16(offsetPosition + 8);

				// This sums to 10 bytes, so device k starts at 11 + 10k; for example, the third
				// device (k = 2) starts at 31.
				const int numberOfDevicesOneDeviceSize = sizeof(uint) + sizeof(short) + sizeof(short) + sizeof(short);
				offsetPosition += numberOfDevicesOneDeviceSize;

				devices.Add(new DeviceStatus(deviceId, shotCount, gunMagAmount, co2MagAmount));
			}
			Devices = devices;
		}

		public short Health { get; set; }
		public short HeartRate { get; set; }
		public IEnumerable<IIrTacticalDeviceStatus> Devices { get; set; }

		public StatusResponseFlags StatusResponseFlag { get; private set; }
		public bool InGame => StatusResponseFlag.HasFlag(StatusResponseFlags.InGame);
		public bool SyncedHeadbandComsDown => StatusResponseFlag.HasFlag(StatusResponseFlags.SyncedHeadbandComsDown);
		public bool SyncedBandolierComsDown => StatusResponseFlag.HasFlag(StatusResponseFlags.SyncedBandolierComsDown);
		public bool HostLowBattery => StatusResponseFlag.HasFlag(StatusResponseFlags.HostLowBattery);
		public bool HeadbandLowBattery => StatusResponseFlag.HasFlag(StatusResponseFlags.HeadbandLowBattery);
		public bool BandolierLowBattery => StatusResponseFlag.HasFlag(StatusResponseFlags.BandolierLowBattery);

		public override string ToString()
		{
			string devices = string.Join(", ", Devices.Select(d => $"{d.GunMagAmount}/{d.CO2MagAmount}"));

			return $"{GetType().Name} (Id={Id}, Health={Health}, HeartRate={HeartRate}, Devices = {devices}, InGame={InGame}, HeadbandDown={SyncedHeadbandComsDown}, LowBatt={HostLowBattery})";
		}

		public override void PublishMessage()
		{
			EventHub.Publish(this);
		}

		private const int StatusResponseFlagDataPosition = 5;
		private const int HealthDataPosition = 6;
		private const int HeartRateDataPosition = 8;
		private const int NumberOfDevicesDataPosition = 10;
		private const int DevicesDataPosition = 11;

		/// <summary>
		/// Immutable holder for one decoded record; it is private so callers only see the
		/// interface.
		/// </summary>
		private class DeviceStatus : IIrTacticalDeviceStatus
		{
			public DeviceStatus(uint deviceId, short shotCount, short gunMagAmount, short co2MagAMount)
			{
				DeviceId = deviceId;
				ShotCount = shotCount;
				GunMagAmount = gunMagAmount;
				CO2MagAmount = co2MagAMount;
			}

			public uint DeviceId { get; private set; }
			public short ShotCount { get; private set; }
			public short GunMagAmount { get; private set; }
			public short CO2MagAmount { get; private set; }
		}
	}
}
