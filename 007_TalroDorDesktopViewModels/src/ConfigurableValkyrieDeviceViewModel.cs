/*
 * Binds one configurable device's settings to armory data shared through the event hub and armory
 * service. The constructor subscribes to armory synchronize events, builds five setting view
 * models into a shared collection and listens to two of them. Edits to the name, group or Zigbee
 * channel publish a device-changed event unless _shouldPublish is off, which it is while a
 * synchronize is applied or a refresh runs, so loaded values are not echoed back. Refresh and
 * reset mark the settings Processing and then do their work on the thread pool, and both commands
 * report they cannot execute while any setting is processing.
 */
namespace TalroDor.Desktop.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Threading;
	using System.Windows.Input;
	using Data;
	using Data.Services;
	using Data.SQL.EventArguments;
	using Helpers;
	using Interfaces;
	using PelbeNo.IO.Ports.Services;
	using PelbeNo.IO.Ports.UsbDevice;
	using PelbeNo.IO.Ports.UsbDevice.Utility;
	using EventArguments;
	using PelbeNo.Common;
	using Common.EventArguments;
	using PelbeNo.Common.Languages;
	using PelbeNo.Common.Utility;

	using PelbeNo.Windows;
	using PelbeNo.Windows.Commands;
	using PelbeNo.Windows.Enums;
	using Container = PelbeNo.Common.Container;

	public class ConfigurableValkyrieDeviceViewModel : IceSubPageViewModel<ConfigurableValkyrieDeviceViewModel>, IConfigurableDeviceViewModel
	{
		private bool _disposed;
		private readonly IArmoryService _armoryService;
		private readonly IEventHub _eventHub;
		private readonly ISerialPortService _serialPortService;
		private bool _shouldPublish;

		/// <summary>
		/// On the first call with disposing true, this detaches both setting handlers, disposes the
		/// settings collection and drops the hub subscription; the _disposed flag turns later calls
		/// into no-ops, including the base call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_disposed) return;

			if (disposing)
			{
				DeviceStatusSettingViewModel.PropertyChanged -= DeviceStatusSettingViewModel_PropertyChanged;
				ZigbeeChannelDeviceSettingViewModel.PropertyChanged -= ZigbeeChannelDeviceSettingViewModel_PropertyChanged;

				_deviceSettingsCollection.Dispose();
				_eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);
			}

			_disposed = true;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Resolves the event hub and armory service from the container and delegates to the main
		/// constructor.
		/// </summary>
		public ConfigurableValkyrieDeviceViewModel(ISerialPortService serialPortService) : this(serialPortService, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>())
		{
		}

		/// <summary>
		/// Holds every setting view model added in the constructor; its processing state drives
		/// CanRefresh and CanUpdate, and requests and status changes go through it as one unit.
		/// </summary>
		private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

		public ConfigurableValkyrieDeviceViewModel(ISerialPortService serialPortService, IEventHub eventHub, IArmoryService armoryService)
		{
			_eventHub = eventHub;
			_armoryService = armoryService;
			_serialPortService = serialPortService;

			// Stays subscribed for the object's lifetime and is removed in Dispose.
			_eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);

			// Reset and refresh share the same can-execute check, so neither can start while a
			// setting is processing.
			ResetCommand = new RelayCommand(ResetDevice, x => CanRefresh);

			RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);

			DeviceStatusSettingViewModel = _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
			NameSettingViewModel = _deviceSettingsCollection.Add(new NameSettingViewModel(serialPortService));
			GunOutputModeSettingViewModel = _deviceSettingsCollection.Add(new GunOutputModeSettingViewModel(serialPortService));
			LocalIdDeviceSettingViewModel = _deviceSettingsCollection.Add(new LocalIdDeviceSettingViewModel(serialPortService));
			ZigbeeChannelDeviceSettingViewModel = _deviceSettingsCollection.Add(new ZigbeeChannelDeviceSettingViewModel(serialPortService));

			// Only these two settings are listened to: status changes feed Mileage, SerialNumber
			// and status events, and channel changes can publish a device-changed event.
			DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
			ZigbeeChannelDeviceSettingViewModel.PropertyChanged += ZigbeeChannelDeviceSettingViewModel_PropertyChanged;
		}

		public event EventHandler InitComplete;

		public Dictionary<Guid, string> AvailableGroupNames
		{
			get => GetValue(c => AvailableGroupNames);
			set => SetValue(c => c.AvailableGroupNames, value);
		}

		public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

		public bool CanUnassign => false;

		public bool CanUpdate => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

		public string DeviceName
		{
			get => GetValue(c => c.DeviceName);
			set
			{
				// Blank or whitespace-only names are ignored, leaving both the stored name and the
				// name setting unchanged; for example "  " trims to empty and returns here.
				if (string.IsNullOrEmpty(value?.Trim())) return;

				SetValue(c => c.DeviceName, value);

				// Keeps the name setting in step with DeviceName.
				NameSettingViewModel.Name = value;

				// This is suppressed while _shouldPublish is false, as during a synchronize.
				PublishArmoryDeviceChangedEvent();
			}
		}

		public NameSettingViewModel NameSettingViewModel { get; }

		public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

		public override string DisplayName => DisplayResources.Invictus;

		public GunOutputModeSettingViewModel GunOutputModeSettingViewModel { get; }
		public Guid Id
		{
			get => GetValue(c => c.Id);
			set => SetValue(c => c.Id, value);
		}
		public LocalIdDeviceSettingViewModel LocalIdDeviceSettingViewModel { get; }

		/// <summary>
		/// Becomes true once the status setting reports mileage; the Mileage setter passes this
		/// property to SetValue as a dependent.
		/// </summary>
		public bool DisplayMileage => Mileage != null;

		public long? Mileage
		{
			get => GetValue(c => c.Mileage);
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

				// Publishes after storing, so the event carries the new group key.
				PublishArmoryDeviceChangedEvent();
			}
		}

		public string SerialNumber
		{
			get => GetValue(c => c.SerialNumber);
			set => SetValue(c => c.SerialNumber, value);
		}

		public ZigbeeChannelDeviceSettingViewModel ZigbeeChannelDeviceSettingViewModel { get; }

		public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
		{
			// With forceRefresh true, as from the refresh command, the CanRefresh check is
			// bypassed.
			if (forceRefresh || CanRefresh)
			{
				RefreshDevice();
			}
		}

		private void DeviceStatusSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A new client status response publishes a status-retrieved event that carries this
			// device's local id.
			if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
			{
				var args = new ArmoryDeviceStatusRetrievedEventArgs(this, DeviceStatusSettingViewModel.ClientStatusResponse, GetLocalId());

				_eventHub.Publish(args);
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

		/// <summary>
		/// Uses the device's own local id when it is positive, so LocalId 7 returns 7, while
		/// LocalId 0 asks the armory service for the facility's next infrared local id.
		/// </summary>
		private short GetLocalId()
		{
			return LocalIdDeviceSettingViewModel.LocalId > 0 ? LocalIdDeviceSettingViewModel.LocalId : _armoryService.GetNextInfraredLocalId(GetFacilityId());
		}

		private void OnArmorySynchronizeOccurred(ArmorySynchronizeOccurredEventArgs obj)
		{
			// Ignores synchronizations that this view model raised itself.
			if (Equals(obj.Sender)) return;

			// Matches synced devices against an identity built from this device's id, short-range
			// radio id and Zigbee address; with no match nothing changes and InitComplete is not
			// raised.
			var device = obj.DevicesToAddOrUpdate.FirstOrDefault(new ArmoryDeviceIdentity(Id, DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId, DeviceStatusSettingViewModel.ZigbeeAddress).IsMatch);

			if (device == null) return;

			// Turns publishing off because the setters assigned below would otherwise send
			// device-changed events back.
			_shouldPublish = false;

			// Adopts the armory id only when this device has none yet, so an existing id is kept.
			if (NullableHelper.IsEmpty(Id))
			{
				Id = device.Id;
			}

			AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);

			// Loads the stored device by the possibly just-assigned Id to preselect its group.
			var armoryDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());

			SelectedGroupName = new KeyValuePair<Guid, string>(armoryDevice.ArmoryDeviceGroupId, armoryDevice.ArmoryDeviceGroup.Name);

			DeviceName = device.DeviceName;

			ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel = device.ZigbeeChannel;

			LocalIdDeviceSettingViewModel.LocalId = device.SetLocalId;

			// Publishing resumes before InitComplete, so changes made by its handlers are
			// published.
			_shouldPublish = true;

			InitComplete?.Invoke(this, EventArgs.Empty);
		}

		private void PublishArmoryDeviceChangedEvent()
		{
			if (!_shouldPublish) return;

			// Builds the event from the current id, both radio addresses, name, channel and
			// selected group key.
			var eventArgs = new ArmoryDeviceChangedEventArgs.Builder(this).SetId(Id)
																		  .SetInfraredAddress(DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId)
																		  .SetZigbeeAddress(DeviceStatusSettingViewModel.ZigbeeAddress)
																		  .SetName(DeviceName)
																		  .SetZigbeeChannel(ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel)
																		  .SetArmoryDeviceGroup(SelectedGroupName.Key)
																		  .Build();

			_eventHub.Publish(eventArgs);
		}

		private void RefreshDevice()
		{
			// Statuses are set to Processing on the calling thread before the work is queued.
			_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);

			ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
		}

		/// <summary>
		/// Runs on a pool thread: it requests every setting with publishing off, then marks all
		/// settings Success, or Failed if a CombatDesktopException is thrown; the finally block
		/// turns publishing back on whatever happens.
		/// </summary>
		private void RefreshDeviceThread(object state)
		{
			try
			{
				_shouldPublish = false;

				_deviceSettingsCollection.Request();

				_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Success);
			}
			catch (CombatDesktopException)
			{
				_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failed);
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

		private void ResetDeviceThread(object state)
		{
			// Saves the name before the erase so it can be restored after the refresh has re-read
			// the device.
			var name = NameSettingViewModel.Name;

			var wasReset = _serialPortService.SendServerEraseDeviceSettingCommand();

			// When the erase command is not confirmed, the settings are marked Failed and no
			// refresh runs.
			if (wasReset)
			{
				// Runs the refresh synchronously on this same pool thread before the name is
				// restored.
				RefreshDeviceThread(state);

				NameSettingViewModel.Name = name;
			}
			else
			{
				_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failed);
			}
		}

		private void ZigbeeChannelDeviceSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only ZigbeeChannel changes are forwarded, and only while publishing is enabled.
			if (e.PropertyName != GetPropertyName<ZigbeeChannelDeviceSettingViewModel>(c => c.ZigbeeChannel) || !_shouldPublish) return;

			PublishArmoryDeviceChangedEvent();
		}
	}
}
