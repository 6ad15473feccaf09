/*
 * Presents one serially connected device. Its three setting view models share a collection that
 * tracks processing state and drives requests. Refresh and reset commands queue work on the thread
 * pool. Changes to the name or group are published on the event hub as armory device changes.
 * Armory synchronize events fill in the Id, groups, name and local id. The _shouldPublish flag
 * keeps updates made by sync or refresh from being published back as user changes.
 */
using TalroDor.Common;
using TalroDor.Common.EventArguments;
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
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;


namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableM4R1ViewModel : IceSubPageViewModel<ConfigurableM4R1ViewModel>, IConfigurableDeviceViewModel, IDisposable
    {
        #region Fields

        private bool _disposed;
        private readonly IEventHub _eventHub;
        private readonly ISerialPortService _serialPortService;
        private readonly IArmoryService _armoryService;
        private readonly DeviceSettingsCollection _deviceSettingsCollection = new();
        /// <summary>
        /// Records that USB operation mode was switched on, so SetUsbOperation sends its setup
        /// commands only once; an erase clears it so the next call sends them again.
        /// </summary>
        private bool _isUsbOperationSet;
        /// <summary>
        /// Starts false, so nothing is published until a sync or refresh has finished and set it
        /// true.
        /// </summary>
        private bool _shouldPublish;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Resolves the event hub and armory service from Container; only the serial port service
        /// is supplied by the caller.
        /// </summary>
        public ConfigurableM4R1ViewModel(ISerialPortService serialPortService) : this(serialPortService, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>()) { }

        public ConfigurableM4R1ViewModel(ISerialPortService serialPortService, IEventHub eventHub, IArmoryService armoryService)
        {
            _eventHub = eventHub;
            _serialPortService = serialPortService;
            _armoryService = armoryService;

            // Dispose removes this subscription.
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);

            // Both commands stay disabled while any setting in the collection is processing.
            ResetCommand = new RelayCommand(ResetDevice, x => CanRefresh);

            RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);

            // The collection keeps every setting for Request, status changes, the processing check
            // and disposal, and Add hands back the same instance for the property.
            DeviceStatusSettingViewModel = _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
            LocalIdDeviceSettingViewModel = _deviceSettingsCollection.Add(new LocalIdDeviceSettingViewModel(serialPortService));
            Co2CapacityDeviceSettingViewModel = _deviceSettingsCollection.Add(new Co2CapacityDeviceSettingViewModel(serialPortService, eventHub));
            // Status changes are published as armory status events and copied into Mileage and
            // SerialNumber.
            DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;

        }

        #endregion Constructors


        #region Properties

        public override string DisplayName => DisplayResources.irM4;

        public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

        public LocalIdDeviceSettingViewModel LocalIdDeviceSettingViewModel { get; }

        public Co2CapacityDeviceSettingViewModel Co2CapacityDeviceSettingViewModel { get; }

        public string DeviceName
        {
            get { return GetValue(c => DeviceName); }
            set
            {
                // A null, empty or whitespace-only name is ignored, and nothing is published for
                // it.
                if (string.IsNullOrEmpty(value?.Trim())) return;
                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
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

        public Dictionary<Guid, string> AvailableGroupNames
        {
            get
            {
                return GetValue(c => c.AvailableGroupNames);
            }
            set
            {
                SetValue(c => c.AvailableGroupNames, value);
            }
        }

        public Guid Id
        {
            get
            {
                return GetValue(c => c.Id);
            }
            set
            {
                SetValue(c => c.Id, value);
            }
        }

        public ICommand ResetCommand
        {
            get { return GetValue(c => c.ResetCommand); }
            set { SetValue(c => c.ResetCommand, value); }
        }

        public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

        /// <summary>
        /// Drives the visibility of the mileage; the Mileage setter raises change notification for
        /// it too.
        /// </summary>
        public bool DisplayMileage => Mileage != null;

        public long? Mileage
        {
            get { return GetValue(c => c.Mileage); }
            set { SetValue(c => c.Mileage, value, x => x.DisplayMileage); }
        }

        public RelayCommand RefreshCommand
        {
            get { return GetValue(c => c.RefreshCommand); }
            set { SetValue(c => c.RefreshCommand, value); }
        }

        public string SerialNumber
        {
            get { return GetValue(c => c.SerialNumber); }
            set { SetValue(c => c.SerialNumber, value); }
        }

        /// <summary>
        /// Unassigning is never offered for this device.
        /// </summary>
        public bool CanUnassign => false;

        public bool CanUpdate => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

        #endregion Properties

        #region Events

        public event EventHandler? InitComplete;
        #endregion Events


        #region Methods

        private void OnArmorySynchronizeOccurred(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Skips sync events this instance raised itself.
            if (Equals(obj.Sender)) return;
            // The identity combines the current Id with the radio frequency id and Zigbee address
            // read from the device, and its IsMatch picks the first synced device that fits.
            var currentArmoryDevice = new ArmoryDeviceIdentity(Id, DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId, DeviceStatusSettingViewModel.ZigbeeAddress);
            var device = obj.DevicesToAddOrUpdate.FirstOrDefault(currentArmoryDevice.IsMatch);
            if (device == null) return;

            // Turns publishing off so the property sets below, which come from the armory, don't
            // publish change events.
            _shouldPublish = false;
            // An existing Id is kept; the synced device's Id is taken only when none is set yet.
            if (Id.IsEmpty())
            {
                Id = device.Id;
            }
            // The group list is reloaded for the facility on each matching sync, before the
            // device's own group is selected from the armory record.
            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);
            var armoryDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());
            SelectedGroupName = new KeyValuePair<Guid, string>(armoryDevice.ArmoryDeviceGroupId, armoryDevice.ArmoryDeviceGroup.Name);

            DeviceName = device.DeviceName;
            LocalIdDeviceSettingViewModel.LocalId = device.SetLocalId;
            _shouldPublish = true;
            // Raised after every matching sync, not only the first.
            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose does nothing.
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

        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            // forceRefresh skips the CanRefresh check; RefreshCommand always passes true.
            if (forceRefresh || CanRefresh)
            {
                RefreshDevice();
            }
        }

        /// <summary>
        /// A local id of 0 asks the armory for the facility's next infrared local id; any other
        /// value is used as is.
        /// </summary>
        private short GetLocalId() => LocalIdDeviceSettingViewModel.LocalId == 0 ? _armoryService.GetNextInfraredLocalId(GetFacilityId()) : LocalIdDeviceSettingViewModel.LocalId;

        /// <summary>
        /// Runs on a pool thread. It switches on USB mode if needed, requests every setting, then
        /// marks all as Completed; a CombatDesktopException marks all as Error.
        /// </summary>
        private void RefreshDeviceThread(object? state)
        {
            try
            {
                _shouldPublish = false;
                SetUsbOperation();
                _deviceSettingsCollection.Request();
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Completed);
            }
            catch (CombatDesktopException)
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Error);
            }
            finally
            {
                // Runs on success and failure alike, so a failed refresh doesn't leave publishing
                // switched off.
                _shouldPublish = true;
            }
        }

        private void PublishArmoryDeviceChangedEvent()
        {
            // Sync and refresh turn this off while they set properties.
            if (!_shouldPublish) return;
            var args = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(Id)
                .SetInfraredAddress(DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId)
                .SetZigbeeAddress(DeviceStatusSettingViewModel.ZigbeeAddress)
                .SetName(DeviceName)
                .SetArmoryDeviceGroup(SelectedGroupName.Key)
                .Build();
            _eventHub.Publish(args);
        }

        private void RefreshDevice()
        {
            // Set to Processing before queuing so CanRefresh and CanUpdate turn false at once and
            // the commands are disabled before the worker starts.
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);
            ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
        }

        private void ResetDeviceThread(object? state)
        {
            try
            {
                // Reset order is erase, rewrite the local id, switch USB mode back on, then do a
                // full refresh. The erase cleared the USB flag, so the setup commands are sent
                // again. The nested refresh's own SetUsbOperation call then does nothing.
                SendServerEraseDeviceSettingCommand();
                LocalIdDeviceSettingViewModel.Rewrite();
                SetUsbOperation();
                RefreshDeviceThread(state);
            }
            catch (CombatDesktopException)
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Error);
            }
        }

        private void SendServerEraseDeviceSettingCommand()
        {
            // A false result stops the reset with a CombatDesktopException, which
            // ResetDeviceThread turns into Error statuses.
            if (!_serialPortService.SendServerEraseDeviceSettingCommand())
            {
                throw new CombatDesktopException($"failed {nameof(_serialPortService.SendServerEraseDeviceSettingCommand)}");
            }

            _isUsbOperationSet = false;
            // The erase also resets the magazine debug setting, so the view model's flag is
            // cleared to match.
            Co2CapacityDeviceSettingViewModel.IsMagazineDebugEnabled = false;
        }

        private void ResetDevice(object o)
        {
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);
            // Same pattern as RefreshDevice: statuses go to Processing before the queued reset
            // runs.
            ThreadPool.QueueUserWorkItem(ResetDeviceThread);
        }

        private void SetUsbOperation()
        {
            if (_isUsbOperationSet) return;

            // The result is stored before it is checked, so a failure leaves the flag false and
            // the next call tries again.
            _isUsbOperationSet = _serialPortService.SendServerSetUsbOperation(true);
            if (!_isUsbOperationSet)
            {
                throw new CombatDesktopException($"failed {nameof(_serialPortService.SendServerSetUsbOperation)}");
            }
            // After USB operation is switched on, the device is reset to the Normal software
            // state; a failure here throws even though the flag is already set.
            if (!_serialPortService.SendServerReset(SoftwareState.Normal))
            {
                throw new CombatDesktopException($"failed {nameof(_serialPortService.SendServerReset)}");
            }
        }

        private void DeviceStatusSettingViewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each property is checked on its own, so one notification triggers only the branch
            // for its name.
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
            {
                // Publishes the status response with a local id from GetLocalId, which may query
                // the armory when the local id is 0.
                var args = new ArmoryDeviceStatusRetrievedEventArgs(this, DeviceStatusSettingViewModel.ClientStatusResponse, GetLocalId());
                _eventHub.Publish(args);
            }
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.Mileage))
            {
                Mileage = DeviceStatusSettingViewModel.Mileage;
            }
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ShortRangeRadioFrequencyId))
            {
                // The serial number shown mirrors the short range radio frequency id.
                SerialNumber = DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId;
            }
        }


        #endregion Methods

    }
}
