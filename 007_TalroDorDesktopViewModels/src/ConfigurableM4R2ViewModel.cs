/*
 * Two view models for configurable devices. The first drives a serially connected device: it owns
 * five setting view models in a DeviceSettingsCollection, runs refresh and reset work on
 * thread-pool workers, and keeps its Id, name and group in step with armory synchronize events
 * from the event hub. It publishes its own name and group changes back through the hub, except
 * while the _shouldPublish flag is down. The second wraps a USB HID communicator for a card
 * swiper: it picks a mode label and a mode-change command from the device type and offers no
 * refresh.
 */
using TalroDor.Common;
using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.Windows.Commands;

namespace TalroDor.Desktop.ViewModels
{
	/// <summary>
	/// Refresh, reset and armory-sync paths share the _shouldPublish and _isUsbOperationSet flags
	/// across the UI thread and pool workers.
	/// </summary>
	public class ConfigurableM4R2ViewModel : IceSubPageViewModel<ConfigurableM4R2ViewModel>, IConfigurableDeviceViewModel
	{
		private bool _disposed;
		private readonly IArmoryService _armoryService;
		private readonly IEventHub _eventHub;
		private readonly ISerialPortService _serialPortService;
		/// <summary>
		/// Takes the result of SendServerSetUsbOperation and is cleared after a successful erase,
		/// so the next SetUsbOperation call sends both USB commands again.
		/// </summary>
		private bool _isUsbOperationSet;
		/// <summary>
		/// Starts false and is set true only after a matching sync event or after a refresh worker
		/// ends, so setters publish nothing before either has happened.
		/// </summary>
		private bool _shouldPublish;

		private void OnArmorySynchronizeOccurred(ArmorySynchronizeOccurredEventArgs obj)
		{
			// Skips events this instance published itself, so its own changes do not echo back
			// into it.
			if (this.Equals(obj.Sender))
				return;

			// The match uses the Id with the radio-frequency and Zigbee addresses; only the first
			// matching device is applied.
			var deviceIdentity = new ArmoryDeviceIdentity(Id, DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId, DeviceStatusSettingViewModel.ZigbeeAddress);
			var matchingDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(deviceIdentity.IsMatch);
			if (matchingDevice == null)
				return;

			// The DeviceName and SelectedGroupName setters below would otherwise publish change
			// events that echo the sync back out.
			_shouldPublish = false;

			// An unset Id adopts the matched device's Id, so the armory lookup two lines down uses
			// it.
			if (Id.IsEmpty())
			{
				Id = matchingDevice.Id;
			}

			// ToDictionary throws if the service returns two groups with the same Id.
			AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);
			var armoryDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());
			SelectedGroupName = new KeyValuePair<Guid, string>(armoryDevice.ArmoryDeviceGroupId, armoryDevice.ArmoryDeviceGroup.Name);

			LocalIdDeviceSettingViewModel.LocalId = matchingDevice.SetLocalId;
			// A null, empty or whitespace-only name from the event leaves the current name in
			// place, because the setter rejects it.
			DeviceName = matchingDevice.DeviceName;

			_shouldPublish = true;
			// Raised only after publishing is turned back on.
			InitComplete?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Guarded by _disposed, so a second call returns without reaching base.Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_disposed)
				return;

			if (disposing)
			{
				DeviceStatusSettingViewModel.PropertyChanged -= DeviceStatusSettingViewModel_PropertyChanged;
				// The collection owns the five setting view models added in the constructor.
				_deviceSettingsCollection.Dispose();
				_eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);
			}

			_disposed = true;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Resolves the event hub and armory service from the container, then chains to the full
		/// constructor.
		/// </summary>
		public ConfigurableM4R2ViewModel(ISerialPortService serialPortService)
			: this(serialPortService, PelbeNo.Common.Container.GetObject<IEventHub>(), PelbeNo.Common.Container.GetObject<IArmoryService>())
		{
		}

		private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();
		public ConfigurableM4R2ViewModel(ISerialPortService serialPortService, IEventHub eventHub, IArmoryService armoryService)
		{
			_eventHub = eventHub;
			_armoryService = armoryService;
			_serialPortService = serialPortService;

			//if the unit's serial # was changed somewhere else that matches our unit's key
			//we should be updated to display that change in our view
			_eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);
			// Both commands are enabled only while no setting in the collection is processing.
			ResetCommand = new RelayCommand(ResetDevice, x => CanRefresh);
			RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);
			LocalIdDeviceSettingViewModel = _deviceSettingsCollection.Add(new LocalIdDeviceSettingViewModel(serialPortService));
			Co2CapacityDeviceSettingViewModel = _deviceSettingsCollection.Add(new Co2CapacityDeviceSettingViewModel(serialPortService, eventHub));
			SubTypeDeviceSettingViewModel = _deviceSettingsCollection.Add(new SubTypeDeviceSettingViewModel(serialPortService));
			DeviceStatusSettingViewModel = _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
			GunOutputModeSettingViewModel = _deviceSettingsCollection.Add(new GunOutputModeSettingViewModel(serialPortService));
			// Forwards status, mileage and address changes from the status setting to this view
			// model.
			DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
		}

		public Dictionary<Guid, string> AvailableGroupNames
		{
			get => GetValue(c => AvailableGroupNames);
			set => SetValue(c => c.AvailableGroupNames, value);
		}

		public bool CanRefresh
		{
			get => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
		}

		public bool CanUnassign
		{
			get => false;
		}

		public LocalIdDeviceSettingViewModel LocalIdDeviceSettingViewModel { get; }

		public Co2CapacityDeviceSettingViewModel Co2CapacityDeviceSettingViewModel { get; }

		public SubTypeDeviceSettingViewModel SubTypeDeviceSettingViewModel { get; }

		public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }
		public GunOutputModeSettingViewModel GunOutputModeSettingViewModel { get; }

		public String DeviceName
		{
			get => GetValue(c => DeviceName);
			set
			{
				// For example, "  " trims to "", so nothing is stored and no event is published.
				if (String.IsNullOrEmpty(value?.Trim()))
					return;

				SetValue(c => c.DeviceName, value);
				PublishArmoryDeviceChangedEvent();
			}
		}

		public bool DisplayMileage
		{
			// The Mileage setter names DisplayMileage as a dependent property, so a change to
			// Mileage also raises a change for DisplayMileage.
			get => Mileage != null;
		}

		public override string DisplayName
		{
			get => DisplayResources.irM4Gen2;
		}

		public Guid Id
		{
			get => GetValue(c => Id);
			set => SetValue(c => c.Id, value);
		}

		public long? Mileage
		{
			get => GetValue(c => Mileage);
			set => SetValue(c => c.Mileage, value, x => x.DisplayMileage);
		}

		public RelayCommand RefreshCommand
		{
			get => GetValue(c => RefreshCommand);
			set => SetValue(c => c.RefreshCommand, value);
		}

		public ICommand ResetCommand
		{
			get => GetValue(c => ResetCommand);
			set => SetValue(c => c.ResetCommand, value);
		}

		public KeyValuePair<Guid, string> SelectedGroupName
		{
			get { return GetValue(c => c.SelectedGroupName); }
			set
			{
				// Unlike DeviceName, every value is stored and published without checks.
				SetValue(c => c.SelectedGroupName, value);
				PublishArmoryDeviceChangedEvent();
			}
		}

		public string SerialNumber
		{
			get { return GetValue(c => c.SerialNumber); }
			set { SetValue(c => c.SerialNumber, value); }
		}

		public event EventHandler InitComplete;

		public bool CanUpdate
		{
			get => CanRefresh;
		}

		public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
		{
			// forceRefresh true runs the refresh even while settings are still processing; false
			// runs it only when CanRefresh holds.
			if (forceRefresh || CanRefresh)
			{
				RefreshDevice();
			}
		}

		private void DeviceStatusSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// The three property checks are independent; each matching name is handled.
			if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
			{
				// The status event carries a local Id even when the device has none assigned.
				var evt = new ArmoryDeviceStatusRetrievedEventArgs(this, DeviceStatusSettingViewModel.ClientStatusResponse, GetLocalId());
				_eventHub.Publish(evt);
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
			// A local Id of 0 counts as unassigned and is replaced by the facility's next infrared
			// local Id; for example 0 gives the service's value and 7 stays 7. The result is not
			// written back.
			return (LocalIdDeviceSettingViewModel.LocalId == 0 ? _armoryService.GetNextInfraredLocalId(GetFacilityId()) : LocalIdDeviceSettingViewModel.LocalId);
		}

		private void PublishArmoryDeviceChangedEvent()
		{
			// Does nothing while a sync or refresh is applying values, or before the first one
			// completes.
			if (!_shouldPublish)
				return;

			var eventArgs = new ArmoryDeviceChangedEventArgs.Builder(this)
				.SetId(Id)
				.SetInfraredAddress(DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId)
				.SetZigbeeAddress(DeviceStatusSettingViewModel.ZigbeeAddress)
				.SetName(DeviceName)
				.SetArmoryDeviceGroup(SelectedGroupName.Key)
				.Build();
			_eventHub.Publish(eventArgs);
		}

		private void RefreshDevice()
		{
			// Statuses go to Processing on the calling thread first, so CanRefresh turns false and
			// the commands disable before the worker starts.
			_deviceSettingsCollection.SetAllSettingStatuses(PelbeNo.Windows.Enums.SettingStatus.Processing);
			ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
		}

		private void RefreshDeviceThread(object state)
		{
			try
			{
				// Keeps armory change events from being published while settings are read from the
				// device.
				_shouldPublish = false;
				SetUsbOperation();
				_deviceSettingsCollection.Request();
				_deviceSettingsCollection.SetAllSettingStatuses(PelbeNo.Windows.Enums.SettingStatus.Succeeded);
			}
			catch (CombatDesktopException)
			{
				_deviceSettingsCollection.SetAllSettingStatuses(PelbeNo.Windows.Enums.SettingStatus.Failed);
			}

			finally
			{
				// Restores publishing whether the request succeeded or failed.
				_shouldPublish = true;
			}
		}

		private void ResetDevice(object o)
		{
			_deviceSettingsCollection.SetAllSettingStatuses(PelbeNo.Windows.Enums.SettingStatus.Processing);
			ThreadPool.QueueUserWorkItem(ResetDeviceThread);
		}

		private void SendServerEraseDeviceSettingCommand()
		{
			// A failed erase throws, and ResetDeviceThread turns that into Failed statuses.
			if (!_serialPortService.SendServerEraseDeviceSettingCommand())
			{
				throw new CombatDesktopException($"failed {nameof(_serialPortService.SendServerEraseDeviceSettingCommand)}");
			}
			// The erase clears the device's USB operation state, so the flag is dropped and the
			// magazine debug option is switched off to match.
			_isUsbOperationSet = false;
			Co2CapacityDeviceSettingViewModel.IsMagazineDebugEnabled = false;
		}

		private void ResetDeviceThread(object state)
		{
			try
			{
				// Order matters: erase, rewrite the local Id, restore USB operation, then refresh.
				// The refresh's own SetUsbOperation call then returns early because the flag is
				// already set.
				SendServerEraseDeviceSettingCommand();
				LocalIdDeviceSettingViewModel.Rewrite();
				SetUsbOperation();
				RefreshDeviceThread(state);
			}
			catch (CombatDesktopException)
			{
				_deviceSettingsCollection.SetAllSettingStatuses(PelbeNo.Windows.Enums.SettingStatus.Failed);
			}
		}

		private void SetUsbOperation()
		{
			// The two USB commands are sent only while the flag is false.
			if (_isUsbOperationSet)
				return;
			_isUsbOperationSet = _serialPortService.SendServerSetUsbOperation(true);
			if (!_isUsbOperationSet)
			{
				throw new CombatDesktopException($"failed {nameof(_serialPortService.SendServerSetUsbOperation)}");
			}
			// After USB operation is enabled, the device is reset into application mode; a failure
			// throws.
			if (!_serialPortService.SendServerReset(SoftwareState.ApplicationMode))
			{
				throw new CombatDesktopException($"failed {nameof(_serialPortService.SendServerReset)}");
			}
		}
	}

	/// <summary>
	/// Card-swiper page whose only action is switching the reader between HID and keyboard modes.
	/// </summary>
	public class ConfigurableMagTekSwiperDeviceViewModel : IceSubPageViewModel<ConfigurableMagTekSwiperDeviceViewModel>, IConfigurableDeviceViewModel
	{
		private readonly IUsbHidCommunicator _usbHidCommunicator;
		public ConfigurableMagTekSwiperDeviceViewModel(IDeviceSoftwareInformation deviceInformation, IUsbHidCommunicator usbHidCommunicator)
		{
			_usbHidCommunicator = usbHidCommunicator;
			// The KioskMagTekFinancial device type gets the kiosk-mode label, the keyboard-mode
			// command and ICEMode as the current mode; every other type gets the ICE label, the
			// HID command and KioskMode.
			DisplayChangeMode = deviceInformation.DeviceType == PelbeNo.Common.Enums.DeviceType.KioskMagTekFinancial ? DisplayResources.ChangeToKioskMode : DisplayResources.ChangeToIceMode;
			ChangeModeCommand = deviceInformation.DeviceType == PelbeNo.Common.Enums.DeviceType.KioskMagTekFinancial ? new RelayCommand(ChangeModeToKiosk) : new RelayCommand(ChangeModeToIce);
			CurrentMode = deviceInformation.DeviceType == PelbeNo.Common.Enums.DeviceType.KioskMagTekFinancial ? DisplayResources.ICEMode : DisplayResources.KioskMode;
			RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);
		}

		public override string DisplayName
		{
			get
			{
				// The page title follows the current mode.
				return CurrentMode;
			}
		}

		public string SelectedGroupName
		{
			get { return GetValue(c => c.SelectedGroupName); }
			set { SetValue(c => c.SelectedGroupName, value); }
		}

		public ICommand ChangeModeCommand { get; private set; }

		public string CurrentMode
		{
			get { return GetValue(c => c.CurrentMode); }
			set { SetValue(c => c.CurrentMode, value); }
		}

		public string DisplayChangeMode
		{
			get { return GetValue(x => x.DisplayChangeMode); }
			set { SetValue(x => x.DisplayChangeMode, value); }
		}

		public string DisplayCurrentModeDescription
		{
			// Rebuilt from CurrentMode on each read.
			get { return DisplayResources.DisplayCurrentModeDescriptionFormat.FormatWith(CurrentMode); }
		}

		public bool CanRefresh
		{
			// Always false, so RefreshCommand never enables and CanUpdate is false as well.
			get => false;
		}

		public string DeviceName
		{
			get { return DisplayName; }
		}

		public bool DisplayMileage
		{
			get { return false; }
		}

		public long? Mileage
		{
			get { return null; }
		}

		public RelayCommand RefreshCommand { get; private set; }

		public string SerialNumber
		{
			get => String.Empty;
		}

		public bool CanUnassign
		{
			get { return false; }
		}

		public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
		{
			// Ignores both arguments and only raises InitComplete.
			InitComplete?.Invoke(this, EventArgs.Empty);
		}

		public event EventHandler InitComplete;

		public bool CanUpdate
		{
			get => CanRefresh;
		}

		private void ChangeModeToIce(object obj)
		{
			// Puts the swiper into HID mode.
			_usbHidCommunicator.ChangeToHidMode();
		}

		private void ChangeModeToKiosk(object obj)
		{
			// Puts the swiper into keyboard mode.
			_usbHidCommunicator.ChangeToKeyboardMode();
		}
	}
}
