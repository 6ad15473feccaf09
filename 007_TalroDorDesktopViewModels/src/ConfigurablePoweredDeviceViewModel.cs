/*
 * Backs a page for one configurable powered device: it owns a collection of child setting view
 * models that read from or reset the device through a serial port service on thread-pool threads.
 * It keeps in step with the rest of the app through an event hub. Armory sync events fill in the
 * device's id, group, name and Zigbee channel from the armory service. Edits to the name, group or
 * Zigbee channel are published back as armory-device-changed events. The `_shouldPublish` flag
 * ties the two directions together: it is cleared while data is loaded in, so loading never
 * publishes.
 */
using TalroDor.Common.EventArguments;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Extensions;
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
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurablePoweredDeviceViewModel : IceSubPageViewModel<ConfigurablePoweredDeviceViewModel>, IConfigurableDeviceViewModel
    {
        #region Fields

        private readonly IArmoryService _armoryService;
        private readonly IEventHub _eventHub;
        private readonly ISerialPortService _serialPortService;
        /// <summary>
        /// Starts false, so nothing is published until a sync or refresh has finished. It is
        /// written both by the hub handler and by thread-pool work.
        /// </summary>
        private bool _shouldPublish;

        /// <summary>
        /// Handles an armory sync. Only the first device in `DevicesToAddOrUpdate` that this
        /// instance's identity accepts is applied; with no match, nothing changes.
        /// </summary>
        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Just in case somebody uses their imagination
            if (Equals(obj.Sender))
                return;

            // The identity combines the current Id with the status child's short-range radio id
            // and Zigbee address, so a device with no Id yet can still be matched by its
            // addresses.
            var identity = new ArmoryDeviceIdentity
            (
                Id,
                DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId,
                DeviceStatusSettingViewModel.ZigbeeAddress
            );
            var device = obj.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);

            if (device is null)
                return;

            // Turned off so that setting DeviceName and SelectedGroupName below does not publish
            // change events back. On the early return further down, it stays false until a later
            // sync or refresh sets it again.
            _shouldPublish = false;

            // A known Id is kept; the synced device's Id is adopted only when none has been set
            // yet.
            if (Id.IsEmpty())
            {
                Id = device.Id;
            }

            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);

            // Looked up by Id, which may have been assigned just above.
            var armoryDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());

            if (armoryDevice is null)
                return;

            // The display text comes from the group loaded with the armory device, not from
            // AvailableGroupNames.
            SelectedGroupName = new KeyValuePair<Guid, string>(armoryDevice.ArmoryDeviceGroupId, armoryDevice.ArmoryDeviceGroup.Name);
            DeviceName = device.DeviceName;
            ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel = device.ZigbeeChannel;

            _shouldPublish = true;

            // Raised only when a matching device was found and all its fields were applied.
            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Child view model event handlers

        /// <summary>
        /// Under the lock, a second call returns at once. The first call detaches the child
        /// handlers, disposes the settings collection and leaves the hub, so no sync reaches a
        /// disposed instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    DeviceStatusSettingViewModel.PropertyChanged -= DeviceStatusSettingViewModel_PropertyChanged;
                    ZigbeeChannelDeviceSettingViewModel.PropertyChanged -= ZigbeeChannelDeviceSettingViewModel_PropertyChanged;

                    _deviceSettingsCollection.Dispose();
                    _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
                }
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Same as the main constructor, with the event hub and armory service taken from
        /// Container.
        /// </summary>
        public ConfigurablePoweredDeviceViewModel(ISerialPortService serialPortService, DeviceType deviceType) : this
        (
            deviceType,
            serialPortService,
            Container.GetObject<IEventHub>(),
            Container.GetObject<IArmoryService>()
        ) { }

        /// <summary>
        /// Holds every child setting. Statuses, requests and CanRefresh all go through it.
        /// </summary>
        private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

        public ConfigurablePoweredDeviceViewModel(DeviceType deviceType, ISerialPortService serialPortService, IEventHub eventHub, IArmoryService armoryService)
        {
            _eventHub = eventHub;
            _serialPortService = serialPortService;
            _armoryService = armoryService;

            // The subscription is made before the child view models are created and assigned
            // below.
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);

            // Add returns the item it was given, so each child is both tracked by the collection
            // and kept in its property.
            DeviceStatusSettingViewModel = _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
            ZigbeeChannelDeviceSettingViewModel = _deviceSettingsCollection.Add(new ZigbeeChannelDeviceSettingViewModel(serialPortService));
            SelectedPowerDeviceSetting = _deviceSettingsCollection.Add(new SelectedPowerDeviceSetting(serialPortService, false));

            // Only fixed-asset devices get this setting; for other types the property stays null
            // and DisplayFixedAssetSetting is false.
            if (deviceType == DeviceType.FixedAsset)
                FixedAssetDeviceSetting = _deviceSettingsCollection.Add(new FixedAssetDeviceSetting(serialPortService));

            DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
            ZigbeeChannelDeviceSettingViewModel.PropertyChanged += ZigbeeChannelDeviceSettingViewModel_PropertyChanged;

            // Both commands are disabled while any setting is still processing.
            ResetCommand = new RelayCommand(ResetDevice, x => CanRefresh);
            RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);
        }

        #endregion

        #region Properties

        public Dictionary<Guid, string> AvailableGroupNames { get => GetValue<Dictionary<Guid, string>>(c => c.AvailableGroupNames); set => SetValue(c => c.AvailableGroupNames, value); }
        public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
        public bool CanUnassign => false;

        public string DeviceName
        {
            get => GetValue<string>(c => c.DeviceName);
            set
            {
                // Null, empty or all-whitespace names are ignored, so "  " leaves the old name in
                // place and publishes nothing.
                if (string.IsNullOrEmpty(value?.Trim())) return;
                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

        public override string DisplayName
        {
            get => _serialPortService.DeviceType.ToName();
        }

        public Guid Id { get => GetValue<Guid>(c => c.Id); set => SetValue(c => c.Id, value); }
        public bool DisplayMileage => Mileage.HasValue;
        /// <summary>
        /// Setting Mileage also raises a change for DisplayMileage, which depends on it.
        /// </summary>
        public long? Mileage { get => GetValue<long?>(c => c.Mileage); set => SetValue(c => c.Mileage, value, x => x.DisplayMileage); }
        public RelayCommand RefreshCommand { get => GetValue<RelayCommand>(c => c.RefreshCommand); set => SetValue(c => c.RefreshCommand, value); }
        public ICommand ResetCommand { get => GetValue<ICommand>(c => c.ResetCommand); set => SetValue(c => c.ResetCommand, value); }

        public KeyValuePair<Guid, string> SelectedGroupName
        {
            get => GetValue<KeyValuePair<Guid, string>>(c => c.SelectedGroupName);
            set
            {
                SetValue(c => c.SelectedGroupName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public string SerialNumber { get => GetValue<string>(c => c.SerialNumber); set => SetValue(c => c.SerialNumber, value); }
        public SelectedPowerDeviceSetting SelectedPowerDeviceSetting { get; }
        public ZigbeeChannelDeviceSettingViewModel ZigbeeChannelDeviceSettingViewModel { get; }
        public bool DisplayFixedAssetSetting => FixedAssetDeviceSetting is not null;
        public FixedAssetDeviceSetting FixedAssetDeviceSetting { get; }

        #endregion

        #region Events

        public event EventHandler InitComplete;

        #endregion

        #region ICanUpdateRefresh Members

        public bool CanUpdate => CanRefresh;

        /// <summary>
        /// A forced refresh runs even while settings are still processing; an unforced one is
        /// skipped then.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            if (forceRefresh || CanRefresh)
            {
                RefreshDevice();
            }
        }

        #endregion

        #region Private methods

        private void DeviceStatusSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each new status response from the device is forwarded on the hub with this view
            // model as sender.
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
            {
                var statusEventArgs = new ArmoryDeviceStatusRetrievedEventArgs(this, DeviceStatusSettingViewModel.ClientStatusResponse, (short)0);
                _eventHub.Publish(statusEventArgs);
            }

            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.Mileage))
            {
                Mileage = DeviceStatusSettingViewModel.Mileage;
            }

            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ZigbeeAddress))
            {
                // The Zigbee address read from the device is what the page shows as its serial
                // number.
                SerialNumber = DeviceStatusSettingViewModel.ZigbeeAddress;
            }
        }

        /// <summary>
        /// Builds one event from the current Id, addresses, name, Zigbee channel and group key, but
        /// only while publishing is on.
        /// </summary>
        private void PublishArmoryDeviceChangedEvent()
        {
            if (!_shouldPublish)
                return;

            var eventArgs = new ArmoryDeviceChangedEventArgs.Builder(this)
               .SetId(Id)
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
            // Marked Processing before the work is queued, so CanRefresh is already false and both
            // commands are disabled by the time the user could click again.
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);

            ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
        }

        private void RefreshDeviceThread(object state)
        {
            try
            {
                // Values read by Request change child properties; publishing is off so that they
                // do not go out as user edits. The finally block turns it back on whatever
                // happens.
                _shouldPublish = false;

                _deviceSettingsCollection.Request();
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Success);
            }
            catch (CombatDesktopException)
            {
                // Only CombatDesktopException is turned into a Failure status; other exception
                // types are not caught here.
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failure);
            }
            finally
            {
                _shouldPublish = true;
            }
        }

        private void ResetDevice(object obj)
        {
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);

            ThreadPool.QueueUserWorkItem(ResetThread);
        }

        /// <summary>
        /// Runs on a thread-pool thread with every status already Processing. An erase that
        /// succeeds is followed by a full refresh; one that fails marks every setting Failure.
        /// </summary>
        private void ResetThread(object state)
        {
            var isSuccessful = _serialPortService.SendServerEraseDeviceSettingCommand();

            if (isSuccessful)
            {
                RefreshDeviceThread(state);
            }
            else
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failure);
            }
        }

        private void ZigbeeChannelDeviceSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Zigbee channel changes are published, and only while publishing is on.
            if (e.PropertyName != GetPropertyName<ZigbeeChannelDeviceSettingViewModel>(c => c.ZigbeeChannel) || !_shouldPublish)
                return;

            PublishArmoryDeviceChangedEvent();
        }

        #endregion
    }
}
