using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace TalroDor.Windows.ViewModels
{
	/// <summary>
	/// Wraps a registered slave device and adds team and damage values; id, type and subtype
	/// are read live from the wrapped data.
	/// </summary>
	public class SlaveShootingGalleryEquipment : IDeviceData
	{
		readonly ISlaveDeviceData _deviceData;

		public SlaveShootingGalleryEquipment(ISlaveDeviceData deviceData, byte teamNumber, short normalDamage, short teamDamage)
		{
			_deviceData = deviceData;
			TeamDamage = teamDamage;
			NormalDamage = normalDamage;
			TeamNumber = teamNumber;
		}

		public uint DeviceId
		{
			get { return _deviceData.DeviceId; }
		}

		public DeviceType DeviceType
		{
			get { return _deviceData.DeviceType; }
		}
		public short NormalDamage
		{
			get; private set;
		}

		public SubType SubType
		{
			get { return (_deviceData as ClientDeviceRegistration.SlaveDevice)?.SubType ?? SubType.Normal; }
		}

		public short TeamDamage
		{
			get; private set;
		}

		public byte TeamNumber
		{
			get; private set;
		}

		/// <summary>
		/// A registration reports no gun id, index or player name for a slave device.
		/// </summary>
		public short GunId
		{
			get { return 0; }
		}

		public short Index
		{
			get { return 0; }
		}

		public string PlayerName
		{
			get { return null; }
		}
	}
}
