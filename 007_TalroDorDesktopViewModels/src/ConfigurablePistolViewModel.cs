/*
 * Drives the configuration screen for a pistol-type device reached through a serial port service.
 * The constructor builds seven per-setting view models into one shared collection, and that
 * collection's processing state gates the refresh, update and reset commands. Refresh and reset
 * mark every setting Updating and then run on a thread-pool worker. Before it asks the settings to
 * read from the device, the worker switches the device to USB operation mode and resets it to the
 * bootloader, skipping both once they have succeeded. Name and group edits are published to the
 * event hub as device-changed events. Armory synchronize events come back in and overwrite those
 * fields while publishing is switched off.
 */
using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
	public class ConfigurablePistolViewModel : IceSubPageViewModel<ConfigurablePistolViewModel>, IConfigurableDeviceViewModel
	{
		#region Fields

		private bool _disposed;
		private readonly IArmoryService _armoryService;
		private readonly IEventHub _eventHub;
		private readonly ISerialPortService _serialPortService;
		/// <summary>
		/// True once the device has accepted USB operation mode, so SetUsbOperation skips the mode
		/// switch and bootloader reset on later refreshes. The erase command clears it, so a reset
		/// repeats both steps.
		/// </summary>
		private bool _isUsbOperationSet;

		#endregion

		#region Private Properties

		private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();
		/// <summary>
		/// When false, PublishArmoryDeviceChangedEvent does nothing. It starts false, so setters
		/// publish nothing until a sync or a refresh has finished. It is lowered while sync data or
		/// a device read is being applied.
		/// </summary>
		private bool _shouldPublish;
		#endregion

		#region Public Events

		public event EventHandler InitComplete;

		#endregion

		#region Public Properties

		public AmmoRemainingBeeperDeviceSettingViewModel AmmoRemainingBeeperDeviceSettingViewModel { get; }
		public Dictionary<Guid, string> AvailableGroupNames { get => GetValue(() => AvailableGroupNames); set => SetValue(() => AvailableGroupNames, value); }
		public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
		public bool CanUnassign => false;
		public bool CanUpdate => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
		public Co2CapacityDeviceSettingViewModel Co2CapacityDeviceSettingViewModel { get; }
		public MagazineIgnoreDeviceSettingViewModel MagazineIgnoreDeviceSettingViewModel { get; }
		public string DeviceName
		{
			get => GetValue(() => DeviceName);
			set
			{
				// Null, empty or whitespace-only names are ignored: the old name stays and no
				// change event is published.
				if (string.IsNullOrEmpty(value?.Trim())) return;

				SetValue(() => DeviceName, value);

				PublishArmoryDeviceChangedEvent();
			}
		}

		public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

		public bool DisplayMileage => Mileage.HasValue;
		public override string DisplayName => DisplayResources.irPistol;
		public Guid Id { get => GetValue(() => Id); set => SetValue(() => Id, value); }
		public LocalIdDeviceSettingViewModel LocalIdDeviceSettingViewModel { get; }
		public long? Mileage { get => GetValue(() => Mileage); set => SetValue(() => Mileage, value, x => x.DisplayMileage); }
		public RelayCommand RefreshCommand { get => GetValue(() => RefreshCommand); set => SetValue(() => RefreshCommand, value); }
		public ICommand ResetCommand { get => GetValue(() => ResetCommand); set => SetValue(() => ResetCommand, value); }
		public KeyValuePair<Guid, string> SelectedGroupName
		{
			get => GetValue(() => SelectedGroupName);
			set
			{
				SetValue(() => SelectedGroupName, value);
				PublishArmoryDeviceChangedEvent();
			}
		}
		public string SerialNumber { get => GetValue(() => SerialNumber); set => SetValue(() => SerialNumber, value); }
		public SubTypeDeviceSettingViewModel SubTypeDeviceSettingViewModel { get; }
		public SubType SubType
		{
			get => SubTypeDeviceSettingViewModel.SubType;
			set
			{
				SubTypeDeviceSettingViewModel.SubType = value;
				// The getter reads the sub-type setting, so this SetValue mainly raises change
				// notifications for SubType and IsMagazineCapacityVisible.
				SetValue(() => SubType, value, x => x.IsMagazineCapacityVisible);
			}
		}
		/// <summary>
		/// Magazine capacity is shown only for the FA sub-type.
		/// </summary>
		public bool IsMagazineCapacityVisible => SubTypeDeviceSettingViewModel.SubType == SubType.FA;
		public MagazineCapacityDeviceSettingViewModel MagazineCapacityDeviceSettingViewModel { get; }
		#endregion

		#region Public Methods

		protected override void Dispose(bool disposing)
		{
			// The guard makes repeated Dispose calls do nothing. Unhooking the handlers stops the
			// event hub and the status view model from calling back into this instance.
			if (_disposed) return;

			if (disposing)
			{
				DeviceStatusSettingViewModel.PropertyChanged -= DeviceStatusSettingViewModel_PropertyChanged;
				_deviceSettingsCollection.Dispose();

				_eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);
			}

			_disposed = true;
			base.Dispose(disposing);
		}
		/// <summary>
		/// Resolves the event hub and armory service from the global container, so only the serial
		/// port service has to be passed in.
		/// </summary>
		public ConfigurablePistolViewModel(ISerialPortService serialPortService) : this(serialPortService, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>())
		{ }
		public ConfigurablePistolViewModel(ISerialPortService serialPortService, IEventHub eventHub, IArmoryService armoryService)
		{
			_eventHub = eventHub;
			_armoryService = armoryService;
			_serialPortService = serialPortService;
			_eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);

			ResetCommand = new RelayCommand(ResetDevice, x => CanResetDevice());
			RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);

			LocalIdDeviceSettingViewModel = _deviceSettingsCollection.Add(new LocalIdDeviceSettingViewModel(serialPortService));
			// The callback lets the setting push a sub-type it reads back into SubType, which
			// refreshes the dependent visibility.
			SubTypeDeviceSettingViewModel = _deviceSettingsCollection.Add(new SubTypeDeviceSettingViewModel(serialPortService, x => SubType = x));
			MagazineCapacityDeviceSettingViewModel = _deviceSettingsCollection.Add(new MagazineCapacityDeviceSettingViewModel(serialPortService));
			Co2CapacityDeviceSettingViewModel = _deviceSettingsCollection.Add(new Co2CapacityDeviceSettingViewModel(serialPortService, eventHub));
			MagazineIgnoreDeviceSettingViewModel = _deviceSettingsCollection.Add(new MagazineIgnoreDeviceSettingViewModel(serialPortService, PelbeNo.Common.Enums.DeviceType.Pistol));
			AmmoRemainingBeeperDeviceSettingViewModel = _deviceSettingsCollection.Add(new AmmoRemainingBeeperDeviceSettingViewModel(serialPortService));

			// The status setting is subscribed so that its client status, mileage and radio id are
			// mirrored or published here.
			DeviceStatusSettingViewModel = _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
			DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
		}

		public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
		{
			// forceRefresh bypasses the CanRefresh check, so a refresh can start even while
			// settings are still processing.
			if (forceRefresh || CanRefresh)
			{
				RefreshDevice();
			}
		}

		#endregion

		#region Private Methods

		private void OnArmorySynchronizeOccurred(ArmorySynchronizeOccurredEventArgs args)
		{
			// Ignores syncs that this instance raised itself.
			if (Equals(args.Sender)) return;

			// Only the id, radio frequency id and Zigbee address are used to identify this device.
			// The first device in the sync that matches is used, and if none matches nothing
			// changes.
			var identity = new ArmoryDeviceIdentity(Id, DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId, DeviceStatusSettingViewModel.ZigbeeAddress, null, null, null);
			ArmoryDevice matchingDevice = args.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);
			if (matchingDevice == null) return;

			// Publishing is off so the setters below emit no change events for data that just came
			// from the armory.
			_shouldPublish = false;

			// An empty Id is filled from the matched device before the stored device is looked up
			// by that Id.
			if (NullableHelper.IsEmpty(Id))
			{
				Id = matchingDevice.Id;
			}

			AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);
			ArmoryDevice storedDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());
			SelectedGroupName = new KeyValuePair<Guid, string>(storedDevice.ArmoryDeviceGroupId, storedDevice.ArmoryDeviceGroup.Name);
			DeviceName = matchingDevice.DeviceName;
			LocalIdDeviceSettingViewModel.LocalId = matchingDevice.SetLocalId;

			_shouldPublish = true;
			// InitComplete is raised only after a match, once all the fields are filled.
			InitComplete?.Invoke(this, EventArgs.Empty);
		}

		private bool CanResetDevice()
		{
			bool anyDeviceSettingStatusUpdating = _deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
			return !anyDeviceSettingStatusUpdating;
		}
		private void DeviceStatusSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
			{
				// When a client status arrives it is published together with a local id, which
				// GetLocalId resolves from the armory if none is set yet.
				var eventArgs = new ArmoryDeviceStatusRetrievedEventArgs(this, DeviceStatusSettingViewModel.ClientStatusResponse, GetLocalId());
				_eventHub.Publish<ArmoryDeviceStatusRetrievedEventArgs>(eventArgs);
			}

			if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.Mileage))
			{
				Mileage = DeviceStatusSettingViewModel.Mileage;
			}

			if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ShortRangeRadioFrequencyId))
			{
				SerialNumber = DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId;
			}
		}

		private short GetLocalId()
		{
			// Zero means no local id is assigned. For example, LocalId 0 asks the armory service
			// for the next infrared id for this facility, while LocalId 12 is returned as is.
			return LocalIdDeviceSettingViewModel.LocalId == 0 ? _armoryService.GetNextInfraredLocalId(GetFacilityId()) : LocalIdDeviceSettingViewModel.LocalId;
		}

		private void PublishArmoryDeviceChangedEvent()
		{
			if (!_shouldPublish) return;

			// The event carries the current id, radio and Zigbee addresses, name and selected
			// group key.
			ArmoryDeviceChangedEventArgs args = new ArmoryDeviceChangedEventArgs.Builder(this)
				.SetId(Id)
				.SetInfraredAddress(DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId)
				.SetZigbeeAddress(DeviceStatusSettingViewModel.ZigbeeAddress)
				.SetName(DeviceName)
				.SetArmoryDeviceGroup(SelectedGroupName.Key)
				.Build();
			_eventHub.Publish<ArmoryDeviceChangedEventArgs>(args);
		}

		private void RefreshDevice()
		{
			// Every setting is marked Updating before the worker is queued. The worker later sets
			// Updated or Failed.
			_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Updating);
			ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
		}

		private void RefreshDeviceThread(object state)
		{
			try
			{
				// Publishing stays off while the device read updates properties. The finally block
				// turns it back on even if a step fails.
				_shouldPublish = false;

				SetUsbOperation();

				_deviceSettingsCollection.Request();

				_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Updated);
			}
			catch (CombatDesktopException)
			{
				// A CombatDesktopException raised by any step above marks every setting Failed.
				_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failed);
			}
			finally
			{
				_shouldPublish = true;
			}
		}

		private void ResetDevice(object o)
		{
			_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Updating);
			ThreadPool.QueueUserWorkItem(ResetDeviceThread);
		}

		/// <summary>
		/// After the erase, the device is treated as out of USB operation mode, so the next
		/// SetUsbOperation repeats the switch and the bootloader reset. Magazine debug is also
		/// turned off locally.
		/// </summary>
		private void SendServerEraseDeviceSettingCommand()
		{
			if (!_serialPortService.SendServerEraseDeviceSettingCommand())
			{
				throw new CombatDesktopException("failed SendServerEraseDeviceSettingCommand");
			}
			_isUsbOperationSet = false;
			Co2CapacityDeviceSettingViewModel.IsMagazineDebugEnabled = false;
		}

		/// <summary>
		/// Order: erase the settings, rewrite the local id, re-enter USB mode, then read every
		/// setting back through the refresh path. That path sets Updated or Failed itself.
		/// </summary>
		private void ResetDeviceThread(object state)
		{
			try
			{
				SendServerEraseDeviceSettingCommand();

				LocalIdDeviceSettingViewModel.Rewrite();

				SetUsbOperation();

				RefreshDeviceThread(state);
			}
			catch (CombatDesktopException)
			{
				_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failed);
			}
		}

		private void SetUsbOperation()
		{
			if (_isUsbOperationSet)
				return;

			// The flag is stored before the check, so a failed switch leaves it false and the next
			// call retries.
			_isUsbOperationSet = _serialPortService.SendServerSetUsbOperation(true);
			if (!_isUsbOperationSet)
			{
				throw new CombatDesktopException("failed SendServerSetUsbOperation");
			}


			// A failed bootloader reset throws but leaves the flag true, so later calls skip both
			// steps.
			if (!_serialPortService.SendServerReset(SoftwareState.Bootloader))
			{
				throw new CombatDesktopException("failed SendServerReset");
			}
		}

		#endregion
	}
}
