/*
 * Presents a configurable device page that groups four device-setting view models in one
 * collection and drives them over a serial port service. Refresh and reset queue work on the
 * thread pool: the worker puts the device into USB operation once, asks the collection to request
 * every setting, and marks all statuses Processing, then Enabled or Error. Changes from the status
 * setting are relayed, with the client status published on the event hub and mileage and the radio
 * frequency id copied into this view model. Armory synchronize events from other senders fill Id,
 * groups and name while publishing is off, then raise InitComplete. Later user edits to name or
 * group publish a device-changed event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using TalroDor.Common.EventArguments;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableM4785ViewModel : IceSubPageViewModel<ConfigurableM4785ViewModel>,
                                              IConfigurableDeviceViewModel
    {
        #region --- Attributes (Private - Readonly)

        private readonly IArmoryService _armoryService;
        private readonly IEventHub _eventHub;
        private readonly ISerialPortService _serialPortService;

        #endregion

        #region --- Attributes (Private)

        /// <summary>
        /// Set once the USB switch succeeds, so later refreshes skip the switch and reset. The
        /// erase command clears it so the next refresh repeats them.
        /// </summary>
        private bool _isUsbOperationSet;

        /// <summary>
        /// Tells the viewmodel to publish events when something changes. We only want to publish
        /// events for things that the user changes and we don't want to publish events for when
        /// things are initially being set.
        /// </summary>
        private bool _shouldPublish;

        #endregion

        #region --- Methods (Protected) ---

        /// <summary>
        /// Runs under a lock on the instance and returns early if already disposed. When disposing
        /// it detaches the status handler, disposes the settings collection and leaves the event
        /// hub, so no handler fires into a disposed object. The base dispose runs either way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (Disposed)
                    return;

                if (disposing)
                {
                    DeviceStatusSettingViewModel.PropertyChanged
                        -= DeviceStatusSettingViewModel_PropertyChanged;

                    _deviceSettingsCollection.Dispose();

                    _eventHub.Unsubscribe<Data.SQL.EventArguments.ArmorySynchronizeOccurredEventArgs>(
                        OnArmorySynchronizeOccurredEventArgs);
                }

                base.Dispose(disposing);
            }
        }

        #endregion

        #region --- Construction & Destruction ---

        /// <summary>
        /// Resolves the event hub and armory service from the Container and passes them to the full
        /// constructor.
        /// </summary>
        public ConfigurableM4785ViewModel(ISerialPortService serialPortService)
            : this(serialPortService, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>()) { }

        /// <summary>
        /// Field initializers run before the constructor body, so the collection exists when the
        /// Add calls below use it.
        /// </summary>
        private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

        public ConfigurableM4785ViewModel(ISerialPortService serialPortService, IEventHub eventHub, IArmoryService armoryService)
        {
            _eventHub = eventHub;
            _armoryService = armoryService;
            _serialPortService = serialPortService;

            // Paired with the Unsubscribe in Dispose; without that the hub keeps calling this
            // instance.
            _eventHub.Subscribe<Data.SQL.EventArguments.ArmorySynchronizeOccurredEventArgs>(
                OnArmorySynchronizeOccurredEventArgs);

            // Each setting is kept both as a property and in the collection. The collection is
            // what refresh, reset and the Can* checks act on.
            DeviceStatusSettingViewModel =
                _deviceSettingsCollection.Add(
                    new DeviceStatusSettingViewModel(serialPortService));

            Co2CapacityDeviceSettingViewModel =
                _deviceSettingsCollection.Add(
                    new Co2CapacityDeviceSettingViewModel(serialPortService, eventHub));

            SubTypeDeviceSettingViewModel =
                _deviceSettingsCollection.Add(
                    new SubTypeDeviceSettingViewModel(serialPortService));

            PulseLengthDeviceSettingViewModel =
                _deviceSettingsCollection.Add(
                    new PulseLengthDeviceSettingViewModel(serialPortService));

            DeviceStatusSettingViewModel.PropertyChanged +=
                DeviceStatusSettingViewModel_PropertyChanged;

            // Both commands can run only while no setting is processing, so a second refresh or
            // reset cannot start during a running one.
            ResetCommand = new RelayCommand(
                ResetDevice,
                x => CanRefresh);

            RefreshCommand = new RelayCommand(
                x => Refresh(true, false),
                x => CanRefresh);
        }

        #endregion

        #region --- Methods (Private) ---

        /// <summary>
        /// Three independent name checks, so a single notification can match at most one of them
        /// and be relayed.
        /// </summary>
        private void DeviceStatusSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName ==
                GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
            {
                // The short argument is passed as its default value, 0.
                var args = new ArmoryDeviceStatusRetrievedEventArgs(
                    this,
                    DeviceStatusSettingViewModel.ClientStatusResponse,
                    default(short));

                _eventHub.Publish(args);
            }

            if (e.PropertyName ==
                GetPropertyName<DeviceStatusSettingViewModel>(c => c.Mileage))
            {
                // Goes through the Mileage setter, which also raises DisplayMileage.
                Mileage = DeviceStatusSettingViewModel.Mileage;
            }

            if (e.PropertyName ==
                GetPropertyName<DeviceStatusSettingViewModel>(c => c.ShortRangeRadioFrequencyId))
            {
                SerialNumber = DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId;
            }
        }

        public event EventHandler InitComplete;

        #endregion

        #region --- Properties ---

        public Dictionary<Guid, string> AvailableGroupNames
        {
            get { return GetValue(c => AvailableGroupNames); }
            set { SetValue(c => c.AvailableGroupNames, value); }
        }

        /// <summary>
        /// Refresh and update are blocked while any setting is processing. Unassign is never
        /// offered.
        /// </summary>
        public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
        public bool CanUnassign => false;
        public bool CanUpdate => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
        public Co2CapacityDeviceSettingViewModel Co2CapacityDeviceSettingViewModel { get; }
        public string DeviceName
        {
            get { return GetValue(c => DeviceName); }
            set
            {
                // Null, empty or whitespace-only names are dropped, so "  " leaves the old name in
                // place and publishes nothing.
                if (string.IsNullOrEmpty(value?.Trim()))
                    return;

                SetValue(c => c.DeviceName, value);
                // Publishes only when _shouldPublish is true, so names set during sync or refresh
                // are not echoed back.
                PublishArmoryDeviceChangedEvent();
            }
        }

        public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }
        public bool DisplayMileage => Mileage != null;
        public override string DisplayName => DisplayResources.IRM4_785nm;
        public Guid Id
        {
            get { return GetValue(c => Id); }
            set { SetValue(c => c.Id, value); }
        }

        public long? Mileage
        {
            get { return GetValue(c => c.Mileage); }
            // The third argument makes SetValue notify DisplayMileage too, since that value is
            // derived from Mileage.
            set { SetValue(c => c.Mileage, value, x => x.DisplayMileage); }
        }

        public PulseLengthDeviceSettingViewModel PulseLengthDeviceSettingViewModel { get; }

        public RelayCommand RefreshCommand
        {
            get { return GetValue(c => RefreshCommand); }
            set { SetValue(c => c.RefreshCommand, value); }
        }

        public ICommand ResetCommand
        {
            get { return GetValue(c => ResetCommand); }
            set { SetValue(c => c.ResetCommand, value); }
        }

        public KeyValuePair<Guid, string> SelectedGroupName
        {
            get { return GetValue(c => c.SelectedGroupName); }
            set
            {
                // Every assignment tries to publish. During sync the flag is off, so only user
                // choices reach the hub.
                SetValue(c => c.SelectedGroupName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public string SerialNumber
        {
            get { return GetValue(c => c.SerialNumber); }
            set { SetValue(c => c.SerialNumber, value); }
        }

        public SubTypeDeviceSettingViewModel SubTypeDeviceSettingViewModel { get; }

        /// <summary>
        /// Marks every setting Processing before queuing the worker, so CanRefresh turns false at
        /// once. The worker later sets Enabled or Error.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);
            ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
        }

        private void OnArmorySynchronizeOccurredEventArgs(Data.SQL.EventArguments.ArmorySynchronizeOccurredEventArgs obj)
        {
            // Ignores synchronizations whose sender is this instance.
            if (Equals(obj.Sender))
                return;

            // Matches the synced devices against this device's Id, radio frequency id and Zigbee
            // address, taking the first match.
            var identity = new ArmoryDeviceIdentity(
                Id,
                DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId,
                DeviceStatusSettingViewModel.ZigbeeAddress);

            var arDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);

            if (arDevice == null)
                return;

            // Turns publishing off so that assigning the group and name below is not reported as a
            // user change.
            _shouldPublish = false;

            // The synced Id is adopted only when this view model has none. An existing Id is kept.
            if (NullableHelper.IsEmpty(Id))
            {
                Id = arDevice.Id;
            }

            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId())
                .ToDictionary(x => x.Id, x => x.Name);

            // Looks the device up by the possibly just-adopted Id to find its current group for
            // the selection.
            var device = _armoryService.GetArmoryDevice(Id, GetFacilityId());
            SelectedGroupName = new KeyValuePair<Guid, string>(device.ArmoryDeviceGroupId, device.ArmoryDeviceGroup.Name);

            DeviceName = arDevice.DeviceName;

            // Publishing is turned back on before InitComplete, so edits made by its handlers are
            // published.
            _shouldPublish = true;

            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        private void PublishArmoryDeviceChangedEvent()
        {
            if (_shouldPublish == false)
                return;

            // Packs the identity and the user-editable name and group into one event. The group is
            // sent by key only.
            var args = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(Id)
                .SetInfraredAddress(DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId)
                .SetZigbeeAddress(DeviceStatusSettingViewModel.ZigbeeAddress)
                .SetName(DeviceName)
                .SetArmoryDeviceGroup(SelectedGroupName.Key)
                .Build();

            _eventHub.Publish(args);
        }

        private void RefreshDeviceThread(object state)
        {
            try
            {
                // Keeps setting updates during the request from publishing. The finally block
                // turns publishing back on whether the request succeeded or not.
                _shouldPublish = false;

                // The device must be in USB operation before the collection requests the settings.
                SetUsbOperation();
                _deviceSettingsCollection.Request();
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Enabled);
            }
            catch (CombatDesktopException)
            {
                // A failed switch, reset or request marks every setting Error, which re-enables
                // the commands.
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Error);
            }
            finally
            {
                _shouldPublish = true;
            }
        }

        private void ResetDevice(object o)
        {
            // Same Processing-then-worker pattern as Refresh.
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);
            ThreadPool.QueueUserWorkItem(ResetThread);
        }

        private void ResetThread(object state)
        {
            try
            {
                // Erase runs first and clears _isUsbOperationSet, so SetUsbOperation switches and
                // resets again. The nested RefreshDeviceThread then finds the flag set and skips
                // that step.
                SendServerEraseDeviceSettingCommand();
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
            var isSuccessful = _serialPortService.SendServerEraseDeviceSettingCommand();

            // A false result becomes a CombatDesktopException, which the calling thread turns into
            // an Error status.
            if (isSuccessful == false)
            {
                throw new CombatDesktopException("failed SendServerEraseDeviceSettingCommand");
            }

            _isUsbOperationSet = false;
            // After the erase the magazine debug flag is set back to false.
            Co2CapacityDeviceSettingViewModel.IsMagazineDebugEnabled = false;
        }

        private void SetUsbOperation()
        {
            // Skips the switch and reset when an earlier call already succeeded and no erase has
            // happened since.
            if (_isUsbOperationSet)
                return;

            _isUsbOperationSet = _serialPortService.SendServerSetUsbOperation(true);

            if (_isUsbOperationSet == false)
            {
                throw new CombatDesktopException("failed SendServerSetUsbOperation");
            }

            // After switching to USB operation the device is reset into the Application software
            // state. A failure throws like the switch does.
            bool resetSuccessful = _serialPortService.SendServerReset(SoftwareState.Application);

            if (resetSuccessful == false)
            {
                throw new CombatDesktopException("failed SendServerReset");
            }
        }

        #endregion
    }
}
