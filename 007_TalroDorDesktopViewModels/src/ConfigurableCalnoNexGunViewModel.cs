/*
 * Two view models for devices that are configured over a serial port. The gun model holds three
 * device settings in one collection. Refresh and reset each mark every setting Processing, then do
 * the serial work on a thread-pool thread and end with Success or Fail. When the user edits a
 * value, the gun model publishes a change event on the event hub. The _shouldPublish flag turns
 * that off while values are being loaded from an armory synchronize or a device read. The respawn
 * box model keeps a single status instead and uses the device's reported uptime as its mileage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;

using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;

using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;

namespace TalroDor.Desktop.ViewModels
{
	public class ConfigurableCalnoNexGunViewModel : IceSubPageViewModel<ConfigurableCalnoNexGunViewModel>, IConfigurableDeviceViewModel
	{
		#region Fields

		private bool _disposed;

		private readonly IArmoryService _armoryService;
		private readonly IEventHub _eventHub;
		private readonly ISerialPortService _serialPortService;

		/// <summary>
		/// Starts false by default and only becomes true at the end of an armory synchronize or a
		/// refresh, so edits made before either of those publish nothing. While it is false,
		/// setters store their values without publishing them back to the event hub.
		/// </summary>
		private bool _shouldPublish;

		/// <summary>
		/// Owns the three setting view models created in the constructor and disposes them in
		/// Dispose. Its AreAnyDeviceSettingsProcessing flag decides whether refresh, update and
		/// reset are allowed.
		/// </summary>
		private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

		#endregion

		#region Events

		public event EventHandler InitComplete;

		#endregion

		#region Constructors

		/// <summary>
		/// Resolves the event hub and armory service from Container and passes them to the full
		/// constructor.
		/// </summary>
		public ConfigurableCalnoNexGunViewModel(ISerialPortService serialPortService)
			: this(serialPortService, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>())
		{

		}

		public ConfigurableCalnoNexGunViewModel(ISerialPortService serialPortService, IEventHub eventHub, IArmoryService armoryService)
			: base()
		{
			_eventHub = eventHub;
			_armoryService = armoryService;
			_serialPortService = serialPortService;

			// This subscription is removed only in Dispose(true), so the instance keeps receiving
			// synchronize events until it is disposed.
			_eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);

			RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);
			ResetCommand = new RelayCommand(ResetDevice, CanResetDevice);

			// Add returns the item it was given. The exposed property is therefore the same
			// instance that the collection requests, tracks and disposes.
			LocalIdDeviceSettingViewModel = _deviceSettingsCollection.Add(new LocalIdDeviceSettingViewModel(serialPortService));
			DeviceStatusSettingViewModel = _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
			ZigbeeChannelDeviceSettingViewModel = _deviceSettingsCollection.Add(new ZigbeeChannelDeviceSettingViewModel(serialPortService));

			// These handlers copy mileage and Zigbee address up from the child settings, forward
			// status responses, and publish channel changes.
			DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
			ZigbeeChannelDeviceSettingViewModel.PropertyChanged += ZigbeeChannelDeviceSettingViewModel_PropertyChanged;
		}

		#endregion

		#region IceSubPageViewModel

		protected override void Dispose(bool disposing)
		{
			// Makes repeated Dispose calls harmless: handlers are detached and the collection is
			// disposed at most once.
			if (_disposed == true)
			{
				return;
			}

			if (disposing == true)
			{
				DeviceStatusSettingViewModel.PropertyChanged -= DeviceStatusSettingViewModel_PropertyChanged;
				ZigbeeChannelDeviceSettingViewModel.PropertyChanged -= ZigbeeChannelDeviceSettingViewModel_PropertyChanged;

				_deviceSettingsCollection.Dispose();

				_eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);
			}

			_disposed = true;

			// Get rid of the base class resources
			base.Dispose(disposing);
		}

		#endregion

		#region Event Methods

		private void OnArmorySynchronizeOccurred(ArmorySynchronizeOccurredEventArgs obj)
		{
			// Ignores synchronize events that this instance published itself, which avoids
			// reloading values it has just sent.
			if (Equals(obj.Sender))
			{
				return;
			}

			// Builds an identity from the current Id, short-range id and Zigbee address, and takes
			// the first synchronized device that matches it.
			var device = new ArmoryDeviceIdentity(Id, DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId, DeviceStatusSettingViewModel.ZigbeeAddress, null, null, null);
			ArmoryDevice updated = obj.DevicesToAddOrUpdate.FirstOrDefault(device.IsMatch);
			if (updated == null)
			{
				return;
			}

			// Publishing is switched off so that the setters below do not echo the loaded values
			// back as a change event.
			_shouldPublish = false;

			// An existing Id is kept; the synchronized Id is adopted only when none has been
			// assigned yet.
			if (Id.IsEmpty())
			{
				Id = updated.Id;
			}

			// The group list is reloaded before the selection is set, so the selected pair comes
			// from the current list for this facility.
			AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);
			var dbArmoryDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());
			SelectedGroupName = new KeyValuePair<Guid, string>(dbArmoryDevice.ArmoryDeviceGroupId, dbArmoryDevice.ArmoryDeviceGroup.Name);
			// If the synchronized name is blank, the DeviceName setter ignores it and the previous
			// name stays.
			DeviceName = updated.DeviceName;
			ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel = updated.ZigbeeChannel;
			LocalIdDeviceSettingViewModel.LocalId = updated.SetLocalId;

			_shouldPublish = true;

			InitComplete?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Properties

		public Dictionary<Guid, string> AvailableGroupNames
		{
			get => GetValue(c => c.AvailableGroupNames);
			set => SetValue(c => c.AvailableGroupNames, value);
		}

		/// <inheritdoc />
		public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

		/// <inheritdoc />
		public bool CanUnassign => false;

		/// <inheritdoc />
		public bool CanUpdate => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

		public string DeviceName
		{
			get => GetValue(c => c.DeviceName);

			set
			{
				// Null, empty and whitespace-only names are dropped without raising a change; for
				// example "  " trims to "" and is ignored.
				if (string.IsNullOrEmpty(value?.Trim()))
				{
					return;
				}

				// The value is stored first, so the published event carries the new name.
				SetValue(c => c.DeviceName, value);

				PublishArmoryDeviceChangedEvent();
			}
		}

		public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

		/// <inheritdoc />
		public override string DisplayName => DisplayResources.CalnoNexGun;

		public bool EditDeviceEnabled => !Id.IsEmpty();

		public Guid Id
		{
			get => GetValue(c => c.Id);

			// Also raises a change for EditDeviceEnabled, which depends on whether Id is empty.
			set => SetValue(c => c.Id, value, x => x.EditDeviceEnabled);
		}

		public LocalIdDeviceSettingViewModel LocalIdDeviceSettingViewModel { get; }

		/// <inheritdoc />
		public bool DisplayMileage => Mileage.HasValue;

		/// <inheritdoc />
		public long? Mileage
		{
			get => GetValue(c => c.Mileage);
			// Also raises a change for DisplayMileage, which becomes true once a mileage value
			// exists.
			set => SetValue(c => c.Mileage, value, x => x.DisplayMileage);
		}

		public RelayCommand RefreshCommand
		{
			get => GetValue(c => c.RefreshCommand);
			set => SetValue(c => c.RefreshCommand, value);
		}

		public ICommand ResetCommand
		{
			get => GetValue(c => c.ResetCommand);
			set => SetValue(c => c.ResetCommand, value);
		}

		public KeyValuePair<Guid, string> SelectedGroupName
		{
			get => GetValue(c => c.SelectedGroupName);

			set
			{
				SetValue(c => c.SelectedGroupName, value);

				PublishArmoryDeviceChangedEvent();
			}
		}

		public string SerialNumber
		{
			get => GetValue(c => c.SerialNumber);
			set => SetValue(c => c.SerialNumber, value);
		}

		public ZigbeeChannelDeviceSettingViewModel ZigbeeChannelDeviceSettingViewModel { get; }

		#endregion

		#region Methods

		/// <inheritdoc />
		public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
		{
			// Passing forceRefresh true skips the CanRefresh check; the command always does this,
			// and its enabled state comes from CanRefresh.
			if (forceRefresh == false && CanRefresh == false)
			{
				return;
			}

			RefreshDevice();
		}

		private bool CanResetDevice(object o)
		{
			return _deviceSettingsCollection.AreAnyDeviceSettingsProcessing == false;
		}

		private void DeviceStatusSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// A status event is published only when a non-null client status response arrives. It
			// carries the local id resolved by GetLocalId.
			if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse) && DeviceStatusSettingViewModel.ClientStatusResponse != null)
			{
				var eventArgs = new ArmoryDeviceStatusRetrievedEventArgs(this, DeviceStatusSettingViewModel.ClientStatusResponse, GetLocalId());

				_eventHub.Publish(eventArgs);
			}

			if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.Mileage))
			{
				Mileage = DeviceStatusSettingViewModel.Mileage;
			}

			if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ZigbeeAddress))
			{
				SerialNumber = DeviceStatusSettingViewModel.ZigbeeAddress;
			}
		}

		private short GetLocalId()
		{
			// A local id of 0 counts as unassigned. In that case the facility's next infrared
			// local id is fetched; it is returned but not stored in the setting.
			return LocalIdDeviceSettingViewModel.LocalId == 0 ? _armoryService.GetNextInfraredLocalId(GetFacilityId()) : LocalIdDeviceSettingViewModel.LocalId;
		}

		private void PublishArmoryDeviceChangedEvent()
		{
			if (_shouldPublish == false)
			{
				return;
			}

			// Takes a snapshot of the current values. If no group has ever been selected, the
			// default KeyValuePair supplies Guid.Empty as the group id.
			var eventArgs = new ArmoryDeviceChangedEventArgs.Builder(this).
				SetId(Id).
				SetInfraredAddress(DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId).
				SetZigbeeAddress(DeviceStatusSettingViewModel.ZigbeeAddress).
				SetName(DeviceName).
				SetZigbeeChannel(ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel).
				SetArmoryDeviceGroup(SelectedGroupName.Key).
				Build();

			_eventHub.Publish(eventArgs);
		}

		private void RefreshDevice()
		{
			// All settings are marked Processing on the calling thread before the work is queued.
			// CanRefresh, CanUpdate and CanResetDevice therefore turn false at once, which blocks
			// a second overlapping request.
			_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);
			ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
		}

		private void RefreshDeviceThread(object state)
		{
			try
			{
				// While the settings are being read, property changes raised by the children do
				// not publish. The finally block turns publishing back on whether the read
				// succeeds or fails.
				_shouldPublish = false;

				_deviceSettingsCollection.Request();
				_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Success);
			}
			catch (CombatDesktopException)
			{
				_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Fail);
			}
			finally
			{
				_shouldPublish = true;
			}
		}

		private void ResetDevice(object o)
		{
			_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);
			ThreadPool.QueueUserWorkItem(ResetDeviceThread);
		}

		private void SendServerEraseDeviceSettingCommand()
		{
			if (_serialPortService.SendServerEraseDeviceSettingCommand() == false)
			{
				throw new CombatDesktopException("failed SendServerEraseDeviceSettingCommand");
			}
		}

		/// <summary>
		/// The steps run in order: erase the device settings, write the local id back, reset the
		/// device, then refresh. A CombatDesktopException from any step before the refresh marks
		/// every setting Fail. The refresh handles its own failures.
		/// </summary>
		private void ResetDeviceThread(object state)
		{
			try
			{
				SendServerEraseDeviceSettingCommand();
				LocalIdDeviceSettingViewModel.Rewrite();

				SendServerResetDevice();

				RefreshDeviceThread(state);
			}
			catch(CombatDesktopException)
			{
				_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Fail);
			}
		}

		private void SendServerResetDevice()
		{
			// The reset command has a 500 ms pause on each side, so the refresh that follows
			// begins at least half a second after the reset returns.
			Thread.Sleep(500);
			if (_serialPortService.SendServerReset(SoftwareState.Normal) == false)
			{
				throw new CombatDesktopException("failed SendServerReset");
			}

			Thread.Sleep(500);
		}

		private void ZigbeeChannelDeviceSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only Zigbee channel changes are forwarded, and only while publishing is enabled.
			if (e.PropertyName != GetPropertyName<ZigbeeChannelDeviceSettingViewModel>(c => c.ZigbeeChannel) || _shouldPublish == false)
			{
				return;
			}

			PublishArmoryDeviceChangedEvent();
		}

		#endregion
	}

	/// <summary>
	/// A simpler device model with no settings collection. One CurrentSettingStatus value drives
	/// refresh and update availability, and the serial number is always shown as not applicable.
	/// </summary>
	public class ConfigurableRespawnBox : IceSubPageViewModel<ConfigurableRespawnBox>, IConfigurableDeviceViewModel
	{
		#region Fields

		private readonly ISerialPortService _serialPortService;

		#endregion

		#region Events

		public event EventHandler InitComplete;

		#endregion

		#region Constructors

		public ConfigurableRespawnBox(ISerialPortService serialPortService)
		{
			_serialPortService = serialPortService;

			DeviceName = DisplayResources.RespawnBox;
			// Starting at Success makes CanRefresh true before any refresh has run.
			CurrentSettingStatus = SettingStatus.Success;

			RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);
		}

		#region Event Methods

		public override void PageLoaded()
		{
			base.PageLoaded();

			// InitComplete fires when the page loads, because this device has no armory
			// synchronize to wait for.
			InitComplete?.Invoke(this, EventArgs.Empty);
		}

		#endregion
		#endregion

		#region Properties

		public SettingStatus CurrentSettingStatus
		{
			get => GetValue(c => c.CurrentSettingStatus);
			set
			{
				SetValue(c => c.CurrentSettingStatus, value);
				// Asks the commands to re-query CanExecute, since CanRefresh is derived from this
				// status.
				RelayCommand.FireCanExecuteChanged();
			}
		}
		
		#endregion

		#region IConfigurableDeviceViewModel

		public override string DisplayName => DisplayResources.RespawnBox;

		/// <inheritdoc />
		public bool CanUpdate => CanRefresh;

		/// <inheritdoc />
		public bool CanRefresh => CurrentSettingStatus != SettingStatus.Processing;

		/// <inheritdoc />
		public bool CanUnassign => false;

		/// <inheritdoc />
		public string DeviceName
		{
			get => GetValue(c => c.DeviceName);

			set
			{
				if (string.IsNullOrEmpty(value?.Trim()))
				{
					return;
				}

				SetValue(c => c.DeviceName, value);
			}
		}

		/// <inheritdoc />
		public bool DisplayMileage => true;

		/// <inheritdoc />
		public long? Mileage
		{
			get => GetValue(c => c.Mileage);
			set => SetValue(c => c.Mileage, value);
		}

		public RelayCommand RefreshCommand
		{
			get => GetValue(c => c.RefreshCommand);
			set => SetValue(c => c.RefreshCommand, value);
		}

		/// <inheritdoc />
		public string SerialNumber => DisplayResources.NA;

		/// <inheritdoc />
		public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
		{
			if (forceRefresh == false && CanRefresh == false)
			{
				return;
			}

			RefreshDevice();
		}
		
		private void RefreshDevice()
		{
			// Marks the status Processing before queueing, which disables the refresh command
			// until the worker finishes.
			CurrentSettingStatus = SettingStatus.Processing;
			ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
		}

		private void RefreshDeviceThread(object state)
		{
			// A null response means the request failed. When Uptime does not parse, Mileage keeps
			// its old value and the status is still Success; for example "1234" sets Mileage to
			// 1234, while "abc" leaves it unchanged.
			ClientInfoResponse response = _serialPortService.SendServerInfoRequest();

			if (response != null)
			{
				if (long.TryParse(response.Uptime, out long uptime))
				{
					Mileage = uptime;
				}
			}

			CurrentSettingStatus = response != null ? SettingStatus.Success : SettingStatus.Fail;
		}
		#endregion
	}
}
