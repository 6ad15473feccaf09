using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail;

namespace TalroDor.Windows.ViewModels
{
	/// <summary>
	/// Wraps device data from another source and adds team and damage values; id, type and subtype
	/// are read live from the wrapped data.
	/// </summary>
	public class SlaveShootingGalleryEquipment : IDeviceData
	{
		readonly IDeviceData _deviceData;

		public SlaveShootingGalleryEquipment(IDeviceData deviceData, byte teamNumber, short normalDamage, short teamDamage)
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
			get { return _deviceData.SubType; }
		}

		public short TeamDamage
		{
			get; private set;
		}

		public byte TeamNumber
		{
			get; private set;
		}

		public short GunId
		{
			get { return _deviceData.GunId; }
		}

		public short Index
		{
			get { return _deviceData.Index; }
		}

		public string PlayerName
		{
			get { return _deviceData.PlayerName; }
		}
	}
}
