/*
 * Shows a core device whose only setting is its device type, created from the serial port, the
 * DeviceType and a bootloader flag. Name, mileage and serial number are fixed values, and
 * CanRefresh, CanUpdate and CanUnassign always return false, so the refresh command can never
 * execute.
 */
namespace TalroDor.Desktop.ViewModels
{
	using System;
	using PelbeNo.Common;
	using PelbeNo.Common.Enums;
	using PelbeNo.Common.Extensions;
	using TalroDor.Data.Services;
	using PelbeNo.IO.Ports.Services;
	using PelbeNo.Windows.Commands;
	using PelbeNo.Windows.ViewModels;
	using TalroDor.Desktop.ViewModels.Interfaces;

	public class ConfigurableCoreViewModel : IceSubPageViewModel<ConfigurableCoreViewModel>, IConfigurableDeviceViewModel
	{
		private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

		/// <summary>
		/// Supplies DisplayName through ToName, and DeviceName returns that same text.
		/// </summary>
		private readonly DeviceType _deviceType;

		public ConfigurableCoreViewModel(ISerialPortService serialPortService, DeviceType deviceType, bool isInBootloader) :
			this(serialPortService, deviceType, isInBootloader, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>())
		{

		}

		public ConfigurableCoreViewModel(
			ISerialPortService serialPortService,
			DeviceType deviceType,
			bool isInBootloader,
			IEventHub eventHub,
			IArmoryService armoryService)
		{
			_deviceType = deviceType;

			// CanRefresh is always false, so this command stays disabled.
			RefreshCommand = new RelayCommand(
							(x) => Refresh(true),
							(x) => CanRefresh);

			// The setting receives the port service, device type and bootloader flag, and is
			// disposed through the collection.
			CoreDeviceTypeSetting = _deviceSettingsCollection.Add(new CoreDeviceTypeSettingViewModel(serialPortService, deviceType, isInBootloader));

			InitComplete?.Invoke(this, null);
		}

		protected override void Dispose(bool disposing)
		{
			// Holding the lock makes the Disposed check and the disposal one step, so two
			// concurrent calls cannot both dispose the collection.
			lock (this)
			{
				if (Disposed)
					return;

				if (disposing)
				{
					_deviceSettingsCollection.Dispose();
				}

				base.Dispose(disposing);
			}
		}

		public override string DisplayName => _deviceType.ToName();

		public event EventHandler InitComplete;

		public bool CanRefresh => false;

		public bool CanUnassign => false;

		public bool CanUpdate => false;

		public string DeviceName => DisplayName;

		public bool DisplayMileage => false;

		/// <summary>
		/// Returns 0 instead of null, while DisplayMileage stays false regardless.
		/// </summary>
		public long? Mileage => 0;

		public RelayCommand RefreshCommand
		{
			get { return GetValue(c => c.RefreshCommand); }
			set { SetValue(c => c.RefreshCommand, value); }
		}

		public string SerialNumber => string.Empty;

		public CoreDeviceTypeSettingViewModel CoreDeviceTypeSetting
		{
			get { return GetValue(c => c.CoreDeviceTypeSetting); }
			set { SetValue(c => c.CoreDeviceTypeSetting, value); }
		}

		public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
		{
		}
	}
}
