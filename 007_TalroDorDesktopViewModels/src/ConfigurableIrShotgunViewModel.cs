/*
 * Presents a serial-port-connected configurable IR shotgun: one collection holds the setting view
 * models, which are refreshed or reset on thread-pool work items, and an event hub keeps the
 * device's armory record in step. The constructor subscribes to armory synchronize events and
 * watches property changes on the status and Zigbee channel settings, and Dispose removes both.
 * When a synchronize event matches this device, the handler applies its id, group, name, channel
 * and local id with publishing turned off, then raises InitComplete. Later edits to name, group or
 * channel publish an ArmoryDeviceChangedEventArgs only while _shouldPublish is true, and refresh
 * work clears that flag until it ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using TalroDor.Common.EventArguments;
using TalroDor.Data.SQL.EventArguments;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using SettingStatus = PelbeNo.Windows.Enums.SettingStatus;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableIrShotgunViewModel : IceSubPageViewModel<ConfigurableIrShotgunViewModel>, IConfigurableDeviceViewModel
    {
        /// <summary>
        /// Raised at the end of the synchronize handler, after the matching device's values have
        /// been applied, and only when a match was found.
        /// </summary>
        public event EventHandler InitComplete;

        /// <summary>
        /// Owns all the setting view models built in the constructor; its processing state drives
        /// CanRefresh, and it is disposed with this view model.
        /// </summary>
        private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();
        private readonly IArmoryService _armoryService;
        private readonly IEventHub _eventHub;
        private readonly ISerialPortService _serialPortService;
        /// <summary>
        /// Starts false, so name, group and channel edits publish nothing until a synchronize
        /// handler or a refresh run has finished and set it true.
        /// </summary>
        private bool _shouldPublish;

        protected override void Dispose(bool disposing)
        {
            // The lock serialises concurrent Dispose calls, and the Disposed check makes every
            // call after the first return at once.
            lock (this)
            {
                if (Disposed) return;
                if (disposing)
                {
                    // Detaching these handlers stops the setting view models from calling back
                    // into this object once it is disposed.
                    DeviceStatusSettingViewModel.PropertyChanged -= DeviceStatusSettingViewModel_PropertyChanged;
                    ZigbeeChannelDeviceSettingViewModel.PropertyChanged -= ZigbeeChannelDeviceSettingViewModel_PropertyChanged;

                    _deviceSettingsCollection.Dispose();

                    // Without this, the hub would keep delivering synchronize events to a disposed
                    // instance.
                    _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
                }

                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Resolves the event hub and armory service from Container and passes them to the full
        /// constructor.
        /// </summary>
        public ConfigurableIrShotgunViewModel(ISerialPortService serialPortService, bool isInBootloader)
            : this(serialPortService, isInBootloader, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>())
        {
        }
        public ConfigurableIrShotgunViewModel(ISerialPortService serialPortService, bool isInBootloader, IEventHub eventHub, IArmoryService armoryService)
        {
            _eventHub = eventHub;
            _armoryService = armoryService;
            _serialPortService = serialPortService;

            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);

            // Both commands are disabled whenever any setting in the collection is still
            // processing.
            ResetCommand = new RelayCommand(ResetDevice,x => CanRefresh);
            RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);

            // The value returned by Add is kept in a typed property, so each setting can be bound
            // on its own while the collection handles them as a group for status, request and
            // dispose.
            DeviceStatusSettingViewModel = _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
            ZigbeeChannelDeviceSettingViewModel = _deviceSettingsCollection.Add(new ZigbeeChannelDeviceSettingViewModel(serialPortService));
            GunOutputModeSettingViewModel = _deviceSettingsCollection.Add(new GunOutputModeSettingViewModel(serialPortService));
            LocalIdDeviceSettingViewModel = _deviceSettingsCollection.Add(new LocalIdDeviceSettingViewModel(serialPortService));
            MagazineSizeDeviceSettingViewModel = _deviceSettingsCollection.Add(new MagazineSizeDeviceSettingViewModel(serialPortService));
            MagazineIgnoreDeviceSettingViewModel = _deviceSettingsCollection.Add(new MagazineIgnoreDeviceSettingViewModel(serialPortService,DeviceType.IrShotgun));
            SlamFireDeviceSettingViewModel = _deviceSettingsCollection.Add(new SlamFireDeviceSettingViewModel(serialPortService));
            CoreDeviceTypeSettingViewModel = _deviceSettingsCollection.Add(new CoreDeviceTypeSettingViewModel(serialPortService,DeviceType.ConfigurableIrShotgun,isInBootloader));
            LaserLaneTypeSettingViewModel = _deviceSettingsCollection.Add(new LaserLaneTypeSettingViewModel(serialPortService));
            // Four lane timing settings, passed the numbers 1 to 4.
            LaserLaneTimingSettingViewModels = new List<LaserLaneTimingSettingViewModel>
                {
                    _deviceSettingsCollection.Add(new LaserLaneTimingSettingViewModel(serialPortService,1)),
                    _deviceSettingsCollection.Add(new LaserLaneTimingSettingViewModel(serialPortService,2)),
                    _deviceSettingsCollection.Add(new LaserLaneTimingSettingViewModel(serialPortService,3)),
                    _deviceSettingsCollection.Add(new LaserLaneTimingSettingViewModel(serialPortService,4))
                };

            // Status changes feed events, mileage and serial number; channel changes trigger
            // publishing.
            DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
            ZigbeeChannelDeviceSettingViewModel.PropertyChanged += ZigbeeChannelDeviceSettingViewModel_PropertyChanged;
        }

        public Dictionary<Guid,String> AvailableGroupNames
        {
            get { return GetValue(c => AvailableGroupNames); }
            set { SetValue(c => c.AvailableGroupNames, value); }
        }

        /// <summary>
        /// Computed on each read; it is false while any setting is processing.
        /// </summary>
        public bool CanRefresh
        {
            get { return !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing; }
        }

        public bool CanUnassign
        {
            get { return false; }
        }

        public bool CanUpdate
        {
            get { return CanRefresh; }
        }

        public string DeviceName
        {
            get { return GetValue(c => DeviceName); }
            set
            {
                // Null, empty or whitespace-only names are dropped before SetValue, so "  " leaves
                // the old name and publishes nothing.
                if (String.IsNullOrEmpty(value != null ? value.Trim() : null)) return;

                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

        public bool DisplayMileage
        {
            get { return Mileage.HasValue; }
        }

        public override string DisplayName
        {
            get { return DisplayResources.IRShotgun; }
        }

        public GunOutputModeSettingViewModel GunOutputModeSettingViewModel { get; }

        public Guid Id
        {
            get {return GetValue(c=>Id);}
            set { SetValue(c=>c.Id,value);}
        }

        public LocalIdDeviceSettingViewModel LocalIdDeviceSettingViewModel { get; }

        public MagazineSizeDeviceSettingViewModel MagazineSizeDeviceSettingViewModel { get; }

        public long? Mileage
        {
            get { return GetValue(c => c.Mileage); }
            set
            {
                // Also raises change notification for DisplayMileage, because that value is
                // derived from Mileage having a value.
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
            get { return GetValue(c => c.ResetCommand); }
            set { SetValue(c => c.ResetCommand, value); }
        }

        public KeyValuePair<Guid,string> SelectedGroupName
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

        public MagazineIgnoreDeviceSettingViewModel MagazineIgnoreDeviceSettingViewModel { get; }

        public LaserLaneTypeSettingViewModel LaserLaneTypeSettingViewModel { get; }
        public List<LaserLaneTimingSettingViewModel> LaserLaneTimingSettingViewModels { get; }

        public SlamFireDeviceSettingViewModel SlamFireDeviceSettingViewModel { get; }

        public CoreDeviceTypeSettingViewModel CoreDeviceTypeSettingViewModel { get; }

        /// <summary>
        /// With forceRefresh true the CanRefresh check is skipped, so a refresh can start while
        /// settings are still processing.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId=false)
        {
            if (forceRefresh || CanRefresh)
            {
                RefreshDevice();
            }
        }

        /// <summary>
        /// Relays three status properties: a non-null client status response is published with a
        /// local id, mileage is copied to Mileage, and the Zigbee address becomes SerialNumber.
        /// </summary>
        private void DeviceStatusSettingViewModel_PropertyChanged(object sender,PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
            {
                if (DeviceStatusSettingViewModel.ClientStatusResponse != null)
                {
                    ArmoryDeviceStatusRetrievedEventArgs args =
                        new ArmoryDeviceStatusRetrievedEventArgs(this, DeviceStatusSettingViewModel.ClientStatusResponse, GetLocalId());

                    _eventHub.Publish(args);
                }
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
            // A configured local id above zero is used as is (5 gives 5); zero or less asks the
            // armory service for the next infrared local id of the facility from GetFacilityId.
            return LocalIdDeviceSettingViewModel.LocalId > 0 
                ? LocalIdDeviceSettingViewModel.LocalId 
                : _armoryService.GetNextInfraredLocalId(GetFacilityId());
        }

        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Skips events this instance sent, so its own changes are not applied back to it.
            if (Equals(obj.Sender)) return;

            // The first device in the event that the identity matches (built from Id, infrared id
            // and Zigbee address) is taken; with no match the event is ignored.
            ArmoryDeviceIdentity identity = new ArmoryDeviceIdentity(
                Id,
                DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId,
                DeviceStatusSettingViewModel.ZigbeeAddress);
            var newDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);

            if (newDevice == null) return;

            // The setters below would otherwise publish change events that just echo the values
            // received from the sync.
            _shouldPublish = false;

            // An existing Id is kept; only an empty Id takes the one from the event.
            if (Id.IsEmpty()) Id = newDevice.Id;

            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);
            // The armory device is loaded by the possibly just-adopted Id, and its group becomes
            // the selected group.
            var armoryDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());
            SelectedGroupName = new KeyValuePair<Guid, string>(
                armoryDevice.ArmoryDeviceGroupId,
                armoryDevice.ArmoryDeviceGroup.Name);
            // Passes through the DeviceName setter, so a blank name in the event leaves the
            // current name unchanged.
            DeviceName = newDevice.DeviceName;
            ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel = newDevice.ZigbeeChannel;

            LocalIdDeviceSettingViewModel.LocalId = newDevice.SetLocalId;

            // Publishing is turned back on before InitComplete, so edits made by its handlers are
            // published.
            _shouldPublish = true;

            if (InitComplete != null) InitComplete(this, EventArgs.Empty);
        }

        private void PublishArmoryDeviceChangedEvent()
        {
            // This flag also covers name and group edits, not only channel changes.
            if (!_shouldPublish) return;


            // Collects the fields that identify and describe the device: id, infrared and Zigbee
            // addresses from the status setting, name, channel and the selected group's key.
            ArmoryDeviceChangedEventArgs args = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(Id)
                .SetInfraredAddress(DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId)
                .SetZigbeeAddress(DeviceStatusSettingViewModel.ZigbeeAddress)
                .SetName(DeviceName)
                .SetZigbeeChannel(ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel)
                .SetArmoryDeviceGroup(SelectedGroupName.Key)
                .Build();

                _eventHub.Publish(args);

        }

        private void RefreshDevice()
        {
            // Statuses are set to Pending on the calling thread, so the pending state is in place
            // before the queued request starts.
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Pending);
            ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
        }
        private void RefreshDeviceThread(object state)
        {
            try
            {
                // Settings loaded from the device may change the Zigbee channel, and this keeps
                // those changes from being published as user edits.
                _shouldPublish = false;
                _deviceSettingsCollection.Request();

                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Successful);
            }
            catch(CombatDesktopException)
            {
                // A CombatDesktopException from the request marks every setting as failed rather
                // than successful.
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failed);
            }
            finally
            {
                // Publishing is turned back on whether the request succeeded or failed.
                _shouldPublish = true;
            }
        }

        private void ResetDevice(object o)
        {
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Pending);
            ThreadPool.QueueUserWorkItem(ResetDeviceThread);
        }
        private void ResetDeviceThread(object state)
        {
            // After a successful erase, the settings are read back on this same worker thread; if
            // the erase command reports failure, every setting is marked failed.
            var success = _serialPortService.SendServerEraseDeviceSettingCommand();
            if (success)
            {
                RefreshDeviceThread(state);
            }
            else
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failed);
            }
        }

        private void ZigbeeChannelDeviceSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignores every property except ZigbeeChannel and stops early while publishing is
            // turned off.
            if (e.PropertyName != GetPropertyName<ZigbeeChannelDeviceSettingViewModel>(c=>c.ZigbeeChannel)) return;

            if (!_shouldPublish) return;

            PublishArmoryDeviceChangedEvent();
        }
    }
}
