/*
 * Backs a vest device page that ties three device setting view models (status, Zigbee channel and
 * selected power) to a serial port and to an event hub. Refresh and reset mark every setting as
 * processing and hand the work to a thread-pool thread. That thread requests all settings and
 * marks them updated or errored. Edits to name, group or Zigbee channel are published as an armory
 * device changed event, while armory synchronize events from other senders copy name, group and
 * channel back in. The _shouldPublish flag is cleared during those inbound updates and during
 * refreshes so they do not echo back out as change events.
 */
using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Data.Services;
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
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableVestViewModel : IceSubPageViewModel<ConfigurableVestViewModel>, IConfigurableDeviceViewModel
    {
        #region Fields

        private readonly IArmoryService _armoryService;
        private readonly IEventHub _eventHub;
        private readonly ISerialPortService _serialPortService;
        /// <summary>
        /// Gate read by PublishArmoryDeviceChangedEvent. It starts false, so nothing is published
        /// until a matching sync is applied or a refresh thread finishes.
        /// </summary>
        private bool _shouldPublish;
        /// <summary>
        /// Skips events this instance published itself. It then matches the synced devices against
        /// an identity built from Id, the short range radio id and the Zigbee address, and does
        /// nothing if none match.
        /// </summary>
        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            if (Equals(obj.Sender)) return;
            
            var identity = new ArmoryDeviceIdentity(Id, DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId, DeviceStatusSettingViewModel.ZigbeeAddress,null,null,null);
            var victimArmoryDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);
            if (victimArmoryDevice == null) return;

            _shouldPublish = false;

            // Adopts the synced Id only when this view model has none yet, so the lookup below and
            // later published events use it.
            if (Id.IsEmpty())
            {
                Id = victimArmoryDevice.Id;
            }

            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId())
                .ToDictionary(x => x.Id, x => x.Name);
            
            // The group comes from the stored device fetched by Id, while the name and channel
            // come from the incoming event.
            var deviceToUpdate = _armoryService.GetArmoryDevice(Id,GetFacilityId());

            SelectedGroupName = new KeyValuePair<Guid, string>(deviceToUpdate.ArmoryDeviceGroupId,
                deviceToUpdate.ArmoryDeviceGroup.Name);
            
            // These setters run while _shouldPublish is false, so they do not republish. A blank
            // incoming name is ignored by the DeviceName setter.
            DeviceName = victimArmoryDevice.DeviceName;
            ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel = victimArmoryDevice.ZigbeeChannel;
            _shouldPublish = true;

            // Raised every time a matching sync is applied, not only the first time.
            InitComplete?.Invoke(this,EventArgs.Empty);
        }

        #endregion

        #region Contructors

        /// <summary>
        /// The lock and the Disposed check stop a second call from repeating the cleanup. It
        /// detaches the two PropertyChanged handlers and the hub subscription made in the
        /// constructor, and disposes the settings collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (Disposed) return;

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

        /// <summary>
        /// Convenience constructor that resolves the event hub and the armory service from
        /// Container.
        /// </summary>
        public ConfigurableVestViewModel(ISerialPortService serialPortService) :
            this(serialPortService, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>())
        {
        }

        private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

        public ConfigurableVestViewModel(ISerialPortService serialPortService, IEventHub eventHub, IArmoryService armoryService)
        {
            _eventHub = eventHub;
            _armoryService = armoryService;
            _serialPortService = serialPortService;


            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
            
            // Both commands are disabled while any setting is processing. The refresh command
            // passes forceRefresh true, so once invoked it always refreshes.
            ResetCommand = new RelayCommand(ResetDevice, x => CanRefresh);
            RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);

            // Add returns the item it registers, so each setting is both tracked by the collection
            // for status changes and exposed as a property.
            DeviceStatusSettingViewModel =
                _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
            ZigbeeChannelDeviceSettingViewModel =
                _deviceSettingsCollection.Add(new ZigbeeChannelDeviceSettingViewModel(serialPortService));
            SelectedPowerDeviceSetting = _deviceSettingsCollection.Add(new SelectedPowerDeviceSetting(serialPortService,true));
            DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
            ZigbeeChannelDeviceSettingViewModel.PropertyChanged += ZigbeeChannelDeviceSettingViewModel_PropertyChanged;
        }

        #endregion

        #region Events

        public event EventHandler InitComplete;

        #endregion

        #region === Properties ======

        public Dictionary<Guid, string> AvailableGroupNames
        {
            get { return GetValue(c => AvailableGroupNames); }
            set { SetValue(c => AvailableGroupNames, value); }
        }

        /// <summary>
        /// False while any registered setting has Processing status. This gates both commands and
        /// non-forced refreshes.
        /// </summary>
        public bool CanRefresh
        {
            get { return !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing; }
            
        }

        public bool CanUnassign { get { return false; } }

        public bool CanUpdate
        {
            get { return CanRefresh; }

        } 

        public string DeviceName
        {
            get { return GetValue(c => DeviceName); }
            set
            {
                // Null, empty or whitespace-only names are dropped without publishing. For
                // example, "  " trims to "" and returns, while " A " is stored untrimmed.
                if (string.IsNullOrEmpty(value?.Trim())) return;
                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }
        public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

        public override string DisplayName
        {
            get { return DisplayResources.irVest; }
        }


        public Guid Id
        {
            get { return GetValue(c => Id); }
            set { SetValue(c => c.Id, value); }
        }

        public bool DisplayMileage
        {
            get { return Mileage.HasValue; }
        }

        public long? Mileage
        {
            get { return GetValue(c => c.Mileage); }
            set
            {
                SetValue(c => c.Mileage, value, x => x.DisplayMileage);
            }
        }

        public RelayCommand RefreshCommand
        {
            get { return GetValue(c => c.RefreshCommand); }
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
                SetValue(c => c.SelectedGroupName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public string SerialNumber
        {
            get { return GetValue(c => c.SerialNumber); }
            set { SetValue(c => c.SerialNumber, value); }
        }

        public ZigbeeChannelDeviceSettingViewModel ZigbeeChannelDeviceSettingViewModel { get; }
        public SelectedPowerDeviceSetting SelectedPowerDeviceSetting { get; }

        #endregion

        #region === Methods =========

        /// <summary>
        /// With forceRefresh false, a refresh starts only when no setting is processing.
        /// refreshLocalId does not affect the result.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            if (forceRefresh || CanRefresh)
            {
                RefreshDevice();
            }
        }

        /// <summary>
        /// Relays status sub-view-model changes: a new client status response is published on the
        /// hub, mileage is copied to Mileage, and the Zigbee address becomes SerialNumber.
        /// </summary>
        private void DeviceStatusSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
            {
                var eventArgs =
                    new ArmoryDeviceStatusRetrievedEventArgs(this, DeviceStatusSettingViewModel.ClientStatusResponse);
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

        private void PublishArmoryDeviceChangedEvent()
        {
            // Suppressed during sync handling, during refreshes and before the first refresh or
            // sync completes.
            if (!_shouldPublish) return;
            // Builds the event from the current state of this view model and its settings. The
            // short range radio id is sent as the infrared address.
            var eventArgs = new EventArguments.ArmoryDeviceChangedEventArgs.Builder(this)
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
            // Statuses are set on the calling thread before queuing, so CanRefresh is already
            // false when the worker starts.
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);

            ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
        }


        private void RefreshDeviceThread(object state)
        {
            try
            {
                // Publishing is off while the device is read, so channel updates from the request
                // are not sent out as user edits.
                _shouldPublish = false;
                _deviceSettingsCollection.Request();
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Updated);
            }
            catch (CombatDesktopException)
            {
                // Only CombatDesktopException is turned into Error statuses. The finally block
                // turns publishing back on whatever the outcome.
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Error);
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
            // Sends the erase command. On success it reuses the refresh work on this same worker
            // thread to reload the settings; on failure it marks every setting as errored without
            // requesting anything.
            bool status = _serialPortService.SendServerEraseDeviceSettingCommand();

            if (status)
            {
                RefreshDeviceThread(state);
            }
            else
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Error);
            }
        }

        private void ZigbeeChannelDeviceSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Publishes only for ZigbeeChannel changes, and only when publishing is enabled. This
            // keeps channel values loaded by a refresh or a sync from producing change events.
            if (e.PropertyName != GetPropertyName<ZigbeeChannelDeviceSettingViewModel>(c => c.ZigbeeChannel)
                || !_shouldPublish) return;
            PublishArmoryDeviceChangedEvent();
        }
        #endregion
    }
}
