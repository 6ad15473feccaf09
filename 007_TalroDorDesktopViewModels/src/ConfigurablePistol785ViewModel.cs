/*
 * Presents one 785 nm pistol's settings and keeps it in step with the armory records. The
 * constructor builds six setting view models into one shared collection; the refresh and reset
 * commands queue work on the thread pool that puts the device in USB operation, requests every
 * setting and marks their statuses. Changes on the status setting are published to the event hub
 * and copied into Mileage and SerialNumber. Armory synchronize events from other senders fill in
 * the id, groups and name and then raise InitComplete. The _shouldPublish flag keeps these
 * internal updates from being sent back out as device-changed events.
 */
using TalroDor.Common.Constants;
using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Extensions;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.Web.Common;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurablePistol785ViewModel : IceSubPageViewModel<ConfigurablePistol785ViewModel>, IConfigurableDeviceViewModel
    {
        #region Private Fields

        /// <summary>
        /// Shared by all six settings: its processing flag drives CanRefresh and CanUpdate, and
        /// refresh and reset set statuses and request values through it.
        /// </summary>
        private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

        private readonly IArmoryService _armoryService;
        private readonly IEventHub _eventHub;
        private readonly ISerialPortService _serialPortService;

        /// <summary>
        /// Records that USB operation and the program reset were sent; erasing clears it so the
        /// next SetUsbOperation sends both again.
        /// </summary>
        private bool _isUsbOperationSet;
        /// <summary>
        /// Gate for PublishArmoryDeviceChangedEvent; it starts false, so setters publish nothing
        /// until a sync or a refresh's finally block sets it true.
        /// </summary>
        private bool _shouldPublish;
        
        #endregion
        
        #region Public Constructors

        /// <summary>
        /// Resolves the event hub and armory service from Container and passes them to the full
        /// constructor.
        /// </summary>
        public ConfigurablePistol785ViewModel(ISerialPortService serialPortService)
            : this(serialPortService, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>())
        {
        }

        public ConfigurablePistol785ViewModel(ISerialPortService serialPortService, IEventHub eventHub,
            IArmoryService armoryService)
        {
            _serialPortService = serialPortService;
            _eventHub = eventHub;
            _armoryService = armoryService;
            // Removed again in Dispose.
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);

            // Each setting is added to the shared collection and the instance Add returns is kept
            // in its property.
            DeviceStatusSettingViewModel = _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
            Co2CapacityDeviceSettingViewModel = _deviceSettingsCollection.Add(new Co2CapacityDeviceSettingViewModel(serialPortService, eventHub));
            SubTypeDeviceSettingViewModel = _deviceSettingsCollection.Add(new SubTypeDeviceSettingViewModel(serialPortService));
            MagazineIgnoreDeviceSettingViewModel = _deviceSettingsCollection.Add(new MagazineIgnoreDeviceSettingViewModel(serialPortService, DeviceType.Pistol785nm));
            PulseLengthDeviceSettingViewModel = _deviceSettingsCollection.Add(new PulseLengthDeviceSettingViewModel(serialPortService));
            AmmoRemainingBeeperDeviceSettingViewModel = _deviceSettingsCollection.Add(new AmmoRemainingBeeperDeviceSettingViewModel(serialPortService));

            // Only the status setting is watched, because it supplies the status response, mileage
            // and short-range id this class republishes.
            DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;

            // Both commands can run only while no setting is processing; the reset command's
            // parameter is ignored by ResetDevice.
            ResetCommand = new RelayCommand(ResetDevice, x => CanRefresh);
            RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);
        }

        #endregion

        #region Public Events

        public event EventHandler InitComplete;

        #endregion

        #region Public Properties

        public AmmoRemainingBeeperDeviceSettingViewModel AmmoRemainingBeeperDeviceSettingViewModel { get; }

        public Dictionary<Guid, string> AvailableGroupNames
        {
            get => GetValue<Dictionary<Guid, string>>(c => c.AvailableGroupNames);
            set => SetValue(c => c.AvailableGroupNames, value);
        }

        public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

        /// <summary>
        /// Unassigning is never offered for this device.
        /// </summary>
        public bool CanUnassign => false;

        public bool CanUpdate => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

        public Co2CapacityDeviceSettingViewModel Co2CapacityDeviceSettingViewModel { get; }

        public MagazineIgnoreDeviceSettingViewModel MagazineIgnoreDeviceSettingViewModel { get; }

        public string DeviceName
        {
            get => GetValue<string>(c => c.DeviceName);
            set
            {
                // A null, empty or whitespace-only name is dropped: nothing is stored and nothing
                // is published.
                if (string.IsNullOrEmpty(value?.Trim()))
                    return;

                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

        /// <summary>
        /// Kept current because the Mileage setter also raises a change for this property.
        /// </summary>
        public bool DisplayMileage => Mileage != null;

        public override string DisplayName => DisplayResources.IRM4_785nm;

        public Guid Id
        {
            get => GetValue<Guid>(c => c.Id);
            set => SetValue(c => c.Id, value);
        }

        public long? Mileage
        {
            get => GetValue<long?>(c => c.Mileage);
            set => SetValue(c => c.Mileage, value, x => x.DisplayMileage);
        }

        public PulseLengthDeviceSettingViewModel PulseLengthDeviceSettingViewModel { get; }

        public RelayCommand RefreshCommand
        {
            get => GetValue<RelayCommand>(c => c.RefreshCommand);
            set => SetValue(c => c.RefreshCommand, value);
        }

        public ICommand ResetCommand
        {
            get => GetValue<ICommand>(c => c.ResetCommand);
            set => SetValue(c => c.ResetCommand, value);
        }

        public KeyValuePair<Guid, string> SelectedGroupName
        {
            get => GetValue<KeyValuePair<Guid, string>>(c => c.SelectedGroupName);
            set
            {
                // Publishes on every assignment, but during a sync or refresh the _shouldPublish
                // gate turns this into a no-op.
                SetValue(c => c.SelectedGroupName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public string SerialNumber
        {
            get => GetValue<string>(c => c.SerialNumber);
            set => SetValue(c => c.SerialNumber, value);
        }

        public SubTypeDeviceSettingViewModel SubTypeDeviceSettingViewModel { get; }
        #endregion

        #region Public Methods

        /// <summary>
        /// forceRefresh skips the CanRefresh check; for example Refresh(false) while a setting is
        /// processing does nothing.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            if (forceRefresh || CanRefresh)
                RefreshDevice();
        }
        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            // The lock makes the Disposed check and the teardown one step, so two concurrent
            // Dispose calls cannot both tear down.
            lock (this)
            {
                if (Disposed)
                    return;
                
                if (disposing)
                {
                    // Detached first so no status change reaches this object while the collection
                    // is being disposed.
                    DeviceStatusSettingViewModel.PropertyChanged -= DeviceStatusSettingViewModel_PropertyChanged;
                    _deviceSettingsCollection.Dispose();
                    _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
                }

                base.Dispose(disposing);
            }
        }

        #endregion

        #region Private Methods

        private void DeviceStatusSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each property name is tested on its own, so one notification triggers at most one of
            // the three branches.
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
            {
                var obj = new ArmoryDeviceStatusRetrievedEventArgs(this, DeviceStatusSettingViewModel.ClientStatusResponse);
                _eventHub.Publish(obj);
            }

            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.Mileage))
                Mileage = DeviceStatusSettingViewModel.Mileage;

            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ShortRangeRadioFrequencyId))
                SerialNumber = DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId;
        }

        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Events this view model sent itself are ignored.
            if (Equals(obj.Sender))
                return;

            // A device in the event matches when it fits the current Id or either radio address;
            // only the first match is used.
            var helper =
                new ArmoryDeviceIdentity(Id, DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId, DeviceStatusSettingViewModel.ZigbeeAddress);
            var device = obj.DevicesToAddOrUpdate.FirstOrDefault(helper.IsMatch);
            if (device == null)
                return;

            // Publishing is off while Id, group and name are set, so values that came from the
            // sync are not echoed back as changes.
            _shouldPublish = false;

            // An existing Id is kept; the device's Id is adopted only when ours is empty.
            if (Id.IsEmpty())
                Id = device.Id;

            // Group list reloaded for the facility as id to name; ToDictionary throws if two
            // groups share an id.
            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);
            var armoryDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());
            // The selected group comes from the stored armory record looked up by Id, not from the
            // event.
            SelectedGroupName = new KeyValuePair<Guid, string>(armoryDevice.ArmoryDeviceGroupId, armoryDevice.ArmoryDeviceGroup.Name);
            DeviceName = device.DeviceName;

            _shouldPublish = true;
            // Raised only after a matching sync, once publishing is enabled again.
            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        private void PublishArmoryDeviceChangedEvent()
        {
            if (!_shouldPublish)
                return;

            // Carries the current id, both addresses, the name and the group key as one change
            // event.
            var obj = new ArmoryDeviceChangedEventArgs.Builder(this)
                        .SetId(Id)
                        .SetInfraredAddress(DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId)
                        .SetZigbeeAddress(DeviceStatusSettingViewModel.ZigbeeAddress)
                        .SetName(DeviceName)
                        .SetArmoryDeviceGroup(SelectedGroupName.Key)
                        .Build();
            _eventHub.Publish(obj);
        }

        private void RefreshDevice()
        {
            // Statuses change to Requested on the calling thread before the work is queued.
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Requested);
            ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
        }

        private void RefreshDeviceThread(object state)
        {
            try
            {
                // Publishing stays off while values are read from the device; the finally block
                // turns it back on even after a failure.
                _shouldPublish = false;
                SetUsbOperation();
                _deviceSettingsCollection.Request();
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Received);
            }
            catch (CombatDesktopException)
            {
                // Only CombatDesktopException is turned into a Failed status for every setting.
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failed);
            }
            finally
            {
                _shouldPublish = true;
            }

        }

        private void ResetDevice(object o)
        {
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Requested);
            ThreadPool.QueueUserWorkItem(ResetDeviceThread);
        }

        private void ResetDeviceThread(object state)
        {
            try
            {
                // Order matters: the erase clears _isUsbOperationSet, so the next line sends USB
                // operation and reset again, and the SetUsbOperation inside RefreshDeviceThread
                // then returns at once.
                SendServerEraseDeviceSettingCommand();
                SetUsbOperation();
                RefreshDeviceThread(state);
            }
            catch (CombatDesktopException)
            {
                // Covers failures of the erase or USB setup; failures during the refresh step are
                // handled inside RefreshDeviceThread.
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failed);
            }
        }

        private void SendServerEraseDeviceSettingCommand()
        {
            // A false return becomes an exception, which the thread methods turn into Failed
            // statuses.
            if (!_serialPortService.SendServerEraseDeviceSettingCommand())
                throw new CombatDesktopException("failed SendServerEraseDeviceSettingCommand");

            _isUsbOperationSet = false;
            // The Co2 setting's magazine debug flag is reset along with the erase.
            Co2CapacityDeviceSettingViewModel.IsMagazineDebugEnabled = false;
        }

        private void SetUsbOperation()
        {
            // Once set, later calls skip both USB commands.
            if (_isUsbOperationSet)
                return;

            // The flag stores the result before the check, so a failed send leaves it false and
            // the next call tries again; if the reset below fails, the flag stays true and later
            // calls skip both commands.
            _isUsbOperationSet = _serialPortService.SendServerSetUsbOperation(true);
            if (!_isUsbOperationSet)
                throw new CombatDesktopException("failed SendServerSetUsbOperation");

            if (!_serialPortService.SendServerReset(SoftwareState.Program))
                throw new CombatDesktopException("failed SendServerReset");
        }
        #endregion

    }
}
