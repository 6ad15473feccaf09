/*
 * Offers the device types that a core device may be switched to and writes the chosen type over
 * the serial port. The constructor fixes the list from the starting type: an assault rifle core
 * may become one of five rifle, machine-gun or shotgun types, a pistol core only a pistol, and any
 * other type throws. SetDeviceTypeCommand stores the choice and hands off to the base class's
 * WriteIfToggledStatusToProcessing. The write resets the device into boot-load mode unless it is
 * already there, sends the type, records Success or Failed, disconnects and asks the USB monitor
 * to rescan.
 */
namespace TalroDor.Desktop.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Input;
	using PelbeNo.IO.Ports.Services;
	using PelbeNo.IO.Ports.UsbDevice.Enums;
	using PelbeNo.IO.Ports.UsbDevice.Utility;
	using PelbeNo.Common;
	using PelbeNo.Common.Enums;
	using PelbeNo.Windows.Commands;

	public class CoreDeviceTypeSettingViewModel : BaseDeviceSettingViewModel
	{
		/// <summary>
		/// True when the device is already in its boot loader, which skips the reset before
		/// writing.
		/// </summary>
		private readonly bool _isInBootloader;
		private readonly IUsbDeviceMonitor _usbDeviceMonitor;
		private readonly DeviceType _coreDeviceType;

		/// <summary>
		/// Resolves the USB device monitor from the container.
		/// </summary>
		public CoreDeviceTypeSettingViewModel(ISerialPortService serialPortService, DeviceType coreDeviceType, bool isInBootloader) : this(serialPortService, coreDeviceType, isInBootloader, Container.GetObject<IUsbDeviceMonitor>())
		{
		}

		public CoreDeviceTypeSettingViewModel(ISerialPortService serialPortService, DeviceType coreDeviceType, bool isInBootloader, IUsbDeviceMonitor usbDeviceMonitor) : base(serialPortService)
		{
			_isInBootloader = isInBootloader;
			_usbDeviceMonitor = usbDeviceMonitor;
			_coreDeviceType = coreDeviceType;

			switch (_coreDeviceType)
			{
				case DeviceType.IceAssaultRifle:
					AvailableDeviceTypes = new List<EnumDisplay<DeviceType>>
					{
						new EnumDisplay<DeviceType>(DeviceType.IceAssaultRifle),
						new EnumDisplay<DeviceType>(DeviceType.MagnumAssaultRifle),
						new EnumDisplay<DeviceType>(DeviceType.IceHeavyMachineGun),
						new EnumDisplay<DeviceType>(DeviceType.MagnumHeavyMachineGun),
						new EnumDisplay<DeviceType>(DeviceType.IceShotgun)
					};
					break;
				case DeviceType.IcePistol:
					AvailableDeviceTypes = new List<EnumDisplay<DeviceType>>
					{
						new EnumDisplay<DeviceType>(DeviceType.IcePistol)
					};
					break;
				default:
					// Only assault rifle and pistol cores are accepted as the starting type; any
					// other, such as IceShotgun, throws here.
					throw new ArgumentOutOfRangeException(nameof(coreDeviceType), coreDeviceType, null);
			}

			SetDeviceTypeCommand = new RelayCommand<DeviceType>(SetDeviceType);
		}

		public List<EnumDisplay<DeviceType>> AvailableDeviceTypes
		{
			get => GetValue((CoreDeviceTypeSettingViewModel c) => c.AvailableDeviceTypes);
			set => SetValue((CoreDeviceTypeSettingViewModel c) => c.AvailableDeviceTypes, value);
		}

		public ICommand SetDeviceTypeCommand
		{
			get => GetValue((CoreDeviceTypeSettingViewModel c) => c.SetDeviceTypeCommand);
			set => SetValue((CoreDeviceTypeSettingViewModel c) => c.SetDeviceTypeCommand, value);
		}

		public DeviceType DeviceType
		{
			get => GetValue((CoreDeviceTypeSettingViewModel c) => c.DeviceType);
			set => SetValue((CoreDeviceTypeSettingViewModel c) => c.DeviceType, value);
		}

		private void SetDeviceType(DeviceType deviceType)
		{
			DeviceType = deviceType;

			WriteIfToggledStatusToProcessing();
		}

		/// <summary>
		/// Has no body, so a request leaves DeviceType unchanged.
		/// </summary>
		public override void Request()
		{
		}

		protected override void WriteThread(object state)
		{
			ResetToBootLoader();

			var wasSent = SerialPortService.SendServerWriteCoreDeviceType(DeviceType);

			// A false result from the send is recorded as Failed rather than thrown.
			SettingStatus = wasSent ? PelbeNo.Windows.Enums.SettingStatus.Success : PelbeNo.Windows.Enums.SettingStatus.Failed;

			// The device is disconnected after every write whatever the outcome, and the monitor
			// is then asked to rescan USB devices.
			SerialPortService.DisconnectDevice();

			_usbDeviceMonitor.RefreshDevices();
		}

		private void ResetToBootLoader()
		{
			if (_isInBootloader) return;

			SerialPortService.SendServerReset(SoftwareState.AppBootLoadMode);
		}
	}
}
