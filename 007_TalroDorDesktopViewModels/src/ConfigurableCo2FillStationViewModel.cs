/*
 * Backs the settings page for a CO2 refill station, combining a device-status setting read over
 * the serial port with the device's armory record. Changes to the status setting's
 * ClientStatusResponse, Mileage and ShortRangeRadioFrequencyId are relayed onto this model, and
 * the response is also published on the event hub. An armory synchronize event from another sender
 * loads the Id, group list, selected group and device name, then raises InitComplete. Refresh and
 * reset mark every setting Processing, which disables the commands, and do their serial work on a
 * thread-pool thread. Edits to the name or group publish an ArmoryDeviceChangedEventArgs only
 * while _shouldPublish is true.
 */
namespace TalroDor.Desktop.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using Data.Services;
	using Common;
	using Common.EventArguments;
	using Data.SQL.EventArguments;
	using TalroDor.Desktop.ViewModels.EventArguments;
	using TalroDor.Desktop.ViewModels.Helpers;
	using TalroDor.Desktop.ViewModels.Interfaces;
	using PelbeNo.Common;
	using PelbeNo.Common.Languages;
	using PelbeNo.Common.Utility;
	using PelbeNo.IO.Ports.Services;
	using PelbeNo.IO.Ports.UsbDevice;
	using PelbeNo.IO.Ports.UsbDevice.Messages;
	using PelbeNo.Windows.Commands;
	using PelbeNo.Windows.Enums;
	using PelbeNo.Windows.ViewModels;
	using TalroDor.Data;

	public class ConfigurableCo2FillStationViewModel : IceSubPageViewModel<ConfigurableCo2FillStationViewModel>, IConfigurableDeviceViewModel
	{
		#region Privates

		private readonly IArmoryService _armoryService;
		private readonly IEventHub _eventHub;
		private readonly ISerialPortService _serialPortService;
		/// <summary>
		/// Its AreAnyDeviceSettingsProcessing flag drives CanRefresh, CanUpdate and CanResetDevice,
		/// so a status of Processing disables all three commands until the worker thread sets
		/// Success or Error.
		/// </summary>
		private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

		private bool _disposed;
		/// <summary>
		/// Starts false, so name and group changes publish nothing until a synchronize or refresh
		/// has completed, and it is cleared while those run so their own property writes are not
		/// published.
		/// </summary>
		private bool _shouldPublish;

		#endregion Privates

		#region Constructor

		/// <summary>
		/// Resolves the event hub and armory service from Container and passes them to the full
		/// constructor.
		/// </summary>
		public ConfigurableCo2FillStationViewModel(ISerialPortService serialPortService) :
			this(serialPortService, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>())
		{

		}

		public ConfigurableCo2FillStationViewModel(
			ISerialPortService serialPortService,
			IEventHub eventHub,
			IArmoryService armoryService)
		{
			_eventHub = eventHub;
			_armoryService = armoryService;
			_serialPortService = serialPortService;

			// Removed again in Dispose, so the hub does not keep calling a disposed instance.
			_eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);

			ResetCommand = new RelayCommand(ResetDevice, (x) => CanResetDevice());
			RefreshCommand = new RelayCommand(
				(x) => Refresh(true),
				(x) => CanRefresh);

			// Add returns the setting it was given, so that setting both joins the collection used
			// by refresh and reset and stays reachable through this property.
			DeviceStatusSettingViewModel = _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));

			DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
		}

		#endregion Constructor

		#region Events

		public event EventHandler InitComplete;

		#endregion Events

		#region Properties

		public Dictionary<Guid, string> AvailableGroupNames
		{
			get { return GetValue(c => c.AvailableGroupNames); }
			set { SetValue(c => c.AvailableGroupNames, value); }
		}

		public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

		public bool CanUnassign => false;

		public bool CanUpdate => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

		public string DeviceName
		{
			get => GetValue(c => c.DeviceName);
			set
			{
				// A null, empty or whitespace-only name such as "  " is dropped without storing or
				// publishing anything.
				if (string.IsNullOrEmpty(value?.Trim()))
					return;

				SetValue(c => c.DeviceName, value);
				PublishArmoryDeviceChangedEvent();
			}
		}

		public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

		public bool DisplayMileage => Mileage.HasValue;

		public override string DisplayName => DisplayResources.Co2RefillStation;

		public Guid Id
		{
			get { return GetValue(c => c.Id); }
			set { SetValue(c => c.Id, value); }
		}

		public long? Mileage
		{
			get { return GetValue(c => c.Mileage); }
			// Also raises a change for DisplayMileage, which is derived from whether Mileage has a
			// value.
			set { SetValue(c => c.Mileage, value, x => x.DisplayMileage); }
		}

		public RelayCommand RefreshCommand
		{
			get { return GetValue(c => c.RefreshCommand); }
			set { SetValue(c => c.RefreshCommand, value); }
		}

		public System.Windows.Input.ICommand ResetCommand
		{
			get { return GetValue(c => c.ResetCommand); }
			set { SetValue(c => c.ResetCommand, value); }
		}

		public KeyValuePair<Guid, string> SelectedGroupName
		{
			get { return GetValue(c => c.SelectedGroupName); }
			set
			{
				SetValue(c => c.SelectedGroupName, value);
				PublishArmoryDeviceChangedEvent();
			}
		}

		public string SerialNumber
		{
			get { return GetValue(c => c.SerialNumber); }
			set { SetValue(c => c.SerialNumber, value); }
		}

		#endregion Properties

		#region Methods

		public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
		{
			// Passing forceRefresh true skips the CanRefresh check, so a refresh starts even while
			// settings are still Processing.
			if (forceRefresh || CanRefresh)
			{
				RefreshDevice();
			}
		}

		private bool CanResetDevice()
		{
			return !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
		}

		private void DeviceStatusSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
			{
				var args = new ArmoryDeviceStatusRetrievedEventArgs(this, this.DeviceStatusSettingViewModel.ClientStatusResponse);

				_eventHub.Publish(args);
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

		private void OnArmorySynchronizeOccurred(ArmorySynchronizeOccurredEventArgs obj)
		{
			// Skips synchronize events that this same instance sent.
			if (Equals(obj.Sender))
				return;

			var identity = new ArmoryDeviceIdentity(Id, DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId);
			// The device is matched on both Id and the radio frequency id, and if nothing matches,
			// no property changes and InitComplete is not raised.
			var armoryDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);
			if (armoryDevice == null)
				return;

			_shouldPublish = false;

			// An Id already set is kept, and the synchronized Id is adopted only while it is still
			// empty.
			if (Id.IsEmpty())
			{
				Id = armoryDevice.Id;
			}

			// The group list is loaded first, and the selection is then built from the stored
			// entry's group id and name.
			AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);

			var entry = _armoryService.GetArmoryDevice(Id, GetFacilityId());
			SelectedGroupName = new KeyValuePair<Guid, string>(entry.ArmoryDeviceGroupId, entry.ArmoryDeviceGroup.Name);
			DeviceName = armoryDevice.DeviceName;

			// Publishing is turned back on only after all programmatic writes, and then listeners
			// are told initialization finished.
			_shouldPublish = true;

			InitComplete?.Invoke(this, EventArgs.Empty);
		}

		private void PublishArmoryDeviceChangedEvent()
		{
			if (!_shouldPublish)
				return;

			// The radio frequency id of the status setting is sent as the infrared address.
			var args = new ArmoryDeviceChangedEventArgs.Builder(this)
				.SetId(Id)
				.SetInfraredAddress(DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId)
				.SetName(DeviceName)
                .SetArmoryDeviceGroup(SelectedGroupName.Key)
                .Build();

			_eventHub.Publish(args);
		}

		private void RefreshDevice()
		{
			// Processing is set on the calling thread before queuing, so the commands are disabled
			// at once rather than when the worker starts.
			_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);

			ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
		}

		#region Refresh Thread

		public SettingStatus CurrentSettingStatus
		{
			get { return GetValue(c => c.CurrentSettingStatus); }
			// Every RelayCommand re-evaluates CanExecute after a status change.
			set { SetValue(c => c.CurrentSettingStatus, value); RelayCommand.FireCanExecuteChanged(); }
		}

		private void RefreshDeviceThread(object state)
		{
			try
			{
				_shouldPublish = false;
				// Request raising CombatDesktopException leads to the fallback below, which can
				// still end in Success.
				_deviceSettingsCollection.Request();
				_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Success);
			}
			catch (CombatDesktopException)
			{
				// Fallback: if the server answers an info request, its ID becomes the status
				// setting's radio frequency id, which in turn updates SerialNumber through the
				// property-changed handler.
				var result = _serialPortService.SendServerInfoRequest();

				//Check for existing device. If a response was returned, just set that info.
				if (result != null)
				{
					DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId = result.ID;

					_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Success);
				}
				else
				{
					_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Error);
				}
			}
			finally
			{
				// Publishing is re-enabled whether the request succeeded, fell back or threw.
				_shouldPublish = true;
			}
		}

		#endregion Refresh Thread

		#region Reset Thread

		private void ResetDevice(object o)
		{
			_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);

			// Runs the erase and then the refresh on a thread-pool thread.
			ThreadPool.QueueUserWorkItem(ResetDeviceThread);
		}

		private void SendServerEraseDeviceSettingCommand()
		{
			// A false return becomes a CombatDesktopException, so ResetDeviceThread can treat it
			// as an error.
			if (!_serialPortService.SendServerEraseDeviceSettingCommand())
				throw new CombatDesktopException("failed SendServerEraseDeviceSettingCommand");
		}

		private void ResetDeviceThread(object state)
		{
			try
			{
				SendServerEraseDeviceSettingCommand();

				// Runs inline on the same worker thread, so the refresh happens only after a
				// successful erase, and refresh failures are handled inside RefreshDeviceThread
				// itself.
				RefreshDeviceThread(state);
			}
			catch (CombatDesktopException)
			{
				// Only an erase failure reaches here, and it marks all settings Error without
				// trying the refresh.
				_deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Error);
			}
		}

		#endregion Reset Thread

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// Repeated calls return early, so the collection is disposed and the hub unsubscribed
			// at most once.
			if (_disposed)
				return;

			if (disposing)
			{
				_deviceSettingsCollection.Dispose();

				_eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);
			}

			_disposed = true;

			base.Dispose(disposing);
		}

		#endregion Dispose

		#endregion Methods
	}
}
