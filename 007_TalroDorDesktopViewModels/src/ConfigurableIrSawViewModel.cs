/*
 * Keeps a desktop view of one infrared device in step with both the device over a serial port and
 * the shared armory records reached through an event hub. A collection of per-setting view models
 * reads the device on a thread-pool thread, and status changes from those settings are copied into
 * mileage and serial number and republished as status events. Armory synchronize events from other
 * senders fill in id, name, group, channel and local id, and user edits to name, group or channel
 * are published back as device-changed events. A single flag turns that publishing off while
 * values are being loaded, so loaded values are not echoed back as user edits.
 */
using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.SQL;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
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
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableIrSawViewModel : IceSubPageViewModel<ConfigurableIrSawViewModel>, IConfigurableDeviceViewModel
    {
        #region Event Handlers

        public event EventHandler InitComplete;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Runs under a lock on this instance with a Disposed check, so a second call returns at
        /// once. Only an explicit dispose unhooks the two setting handlers, disposes the settings
        /// collection and drops the hub subscription; the base class is told in both cases.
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
        #endregion
        /// <summary>
        /// Gets the event hub and armory service from the shared container, then runs the full
        /// constructor.
        /// </summary>
        public ConfigurableIrSawViewModel(ISerialPortService serialPortService, bool isInBootloader) : this(serialPortService, isInBootloader, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>())
        {
        }

        readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

        /// <summary>
        /// The hub subscription is made before the settings exist. The two commands can run only
        /// while no setting is processing.
        /// </summary>
        public ConfigurableIrSawViewModel(ISerialPortService serialPortService, bool isInBootloader, IEventHub eventHub, IArmoryService armoryService)
        {
            _eventHub = eventHub;
            _armoryService = armoryService;
            _serialPortService = serialPortService;

            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
            ResetCommand = new RelayCommand(ResetDevice, x => CanRefresh);
            RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);

            // Each Add places the new setting in the collection, which later requests, marks and
            // disposes it, and returns that same instance for the property.
            DeviceStatusSettingViewModel = _deviceSettingsCollection.Add<DeviceStatusSettingViewModel>(new DeviceStatusSettingViewModel(serialPortService));
            ZigbeeChannelDeviceSettingViewModel = _deviceSettingsCollection.Add<ZigbeeChannelDeviceSettingViewModel>(new ZigbeeChannelDeviceSettingViewModel(serialPortService));
            GunOutputModeSettingViewModel = _deviceSettingsCollection.Add<GunOutputModeSettingViewModel>(new GunOutputModeSettingViewModel(serialPortService));
            LocalIdDeviceSettingViewModel = _deviceSettingsCollection.Add<LocalIdDeviceSettingViewModel>(new LocalIdDeviceSettingViewModel(serialPortService));
            CoreDeviceTypeSettingViewModel = _deviceSettingsCollection.Add<CoreDeviceTypeSettingViewModel>(new CoreDeviceTypeSettingViewModel(serialPortService, DeviceType.IRS2000, isInBootloader));

            // Only the status and Zigbee channel settings are watched. The others feed the armory
            // only when another event reads their values.
            DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
            ZigbeeChannelDeviceSettingViewModel.PropertyChanged += ZigbeeChannelDeviceSettingViewModel_PropertyChanged;
        }

        #region Properties

        public Dictionary<Guid, string> AvailableGroupNames { get => GetValue(c => AvailableGroupNames); set => SetValue(c => c.AvailableGroupNames, value); }

        public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

        /// <summary>
        /// Always false, so unassigning is never offered for this device.
        /// </summary>
        public bool CanUnassign => false;

        public bool CanUpdate => CanRefresh;

        public string DeviceName
        {
            get => GetValue(c => DeviceName);
            set
            {
                // Null, empty or whitespace-only names are dropped with no change and no publish.
                if (String.IsNullOrEmpty(value?.Trim())) return;

                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

        public bool DisplayMileage => Mileage.HasValue;

        public override string DisplayName => PelbeNo.Common.Languages.DisplayResources.IRSMG;

        public GunOutputModeSettingViewModel GunOutputModeSettingViewModel { get; }

        public Guid Id { get => GetValue(c => Id); set => SetValue(c => c.Id, value); }


        public LocalIdDeviceSettingViewModel LocalIdDeviceSettingViewModel { get; }

        public MagazineSizeDeviceSettingViewModel MagazineSizeDeviceSettingViewModel { get; }

        public CoreDeviceTypeSettingViewModel CoreDeviceTypeSettingViewModel { get; }

        /// <summary>
        /// Setting mileage also raises a change for DisplayMileage, which depends on it.
        /// </summary>
        public long? Mileage { get => GetValue(c => c.Mileage); set => SetValue(c => c.Mileage, value, x => x.DisplayMileage); }

        public RelayCommand RefreshCommand { get => GetValue(c => c.RefreshCommand); set => SetValue(c => c.RefreshCommand, value); }

        public ICommand ResetCommand { get => GetValue(c => ResetCommand); set => SetValue(c => c.ResetCommand, value); }

        public KeyValuePair<Guid, string> SelectedGroupName
        {
            get => GetValue(c => c.SelectedGroupName);
            set
            {
                // Unlike DeviceName, any value is accepted, including the default pair.
                SetValue(c => c.SelectedGroupName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public string SerialNumber { get => GetValue(c => c.SerialNumber); set => SetValue(c => c.SerialNumber, value); }

        public ZigbeeChannelDeviceSettingViewModel ZigbeeChannelDeviceSettingViewModel { get; }

        public LaserLaneTypeSettingViewModel LaserLaneTypeSettingViewModel { get; }

        public List<LaserLaneTimingSettingViewModel> LaserLaneTimingSettingViewModels { get; }

        public MagazineIgnoreDeviceSettingViewModel MagazineIgnoreDeviceSettingViewModel { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// A forced refresh runs even while settings are still processing. Otherwise the call does
        /// nothing until none are processing. refreshLocalId is not read.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            if (forceRefresh || CanRefresh)
            {
                RefreshDevice();
            }
        }

        void DeviceStatusSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Publishes a status-retrieved event only when the status response is present. It
            // carries the local id chosen by GetLocalId.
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
            // A local id of zero or less counts as unassigned. For example, 0 asks the armory
            // service for the next free infrared local id for this facility, while 5 is used as
            // is.
            return LocalIdDeviceSettingViewModel.LocalId > 0 ? LocalIdDeviceSettingViewModel.LocalId : _armoryService.GetNextInfraredLocalId(GetFacilityId());
        }

        void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Skips events this view model raised itself.
            if (Equals(obj.Sender)) return;

            var deviceIdentity = new ArmoryDeviceIdentity(Id, DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId, DeviceStatusSettingViewModel.ZigbeeAddress);
            // Matches this device by id, short-range radio id or Zigbee address through IsMatch.
            // Only the first match is used.
            var armoryDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(deviceIdentity.IsMatch);

            if (armoryDevice == null) return;

            // Publishing is off while the values below are set, so the DeviceName and
            // SelectedGroupName setters and the channel handler do not publish them back as edits.
            _shouldPublish = false;
            
            // An id that is still empty is taken from the armory record. The lookups below use the
            // id that results.
            if (NullableHelper.IsEmpty(Id)) Id = armoryDevice.Id;

            // ToDictionary throws if two groups share an id.
            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name); ;
            var newArmoryDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());
            SelectedGroupName = new KeyValuePair<Guid, string>(newArmoryDevice.ArmoryDeviceGroupId, newArmoryDevice.ArmoryDeviceGroup.Name);
            // A blank armory name is ignored by the DeviceName setter, so the current name stays.
            DeviceName = armoryDevice.DeviceName;
            ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel = armoryDevice.ZigbeeChannel;
            LocalIdDeviceSettingViewModel.LocalId = armoryDevice.SetLocalId;

            _shouldPublish = true;

            // Raised only after a matching device has been applied. When nothing matches, no event
            // is raised.
            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        void PublishArmoryDeviceChangedEvent()
        {
            // Returns while publishing is off: before the first sync or refresh ends, and during
            // loads.
            if (!_shouldPublish) return;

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

        void RefreshDevice()
        {
            // All statuses become Processing on the calling thread before the work is queued, so
            // CanRefresh reads false before the read starts.
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);

            ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
        }

        void RefreshDeviceThread(object state)
        {
            try
            {
                // Publishing stays off while values are read from the device, so a channel read
                // from the device is not published as a user change.
                _shouldPublish = false;

                _deviceSettingsCollection.Request();

                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Received);
            }
            catch (CombatDesktopException)
            {
                // Only CombatDesktopException turns the statuses into Error. Other exceptions are
                // not caught here. Either way the finally block turns publishing back on.
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Error);
            }
            finally
            {
                _shouldPublish = true;
            }
        }

        void ResetDevice(object o)
        {
            // Uses the same Processing-then-queue order as RefreshDevice.
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);

            ThreadPool.QueueUserWorkItem(ResetDeviceThread);
        }

        void ResetDeviceThread(object state)
        {
            // After a successful erase the settings are read again, so the view shows what the
            // device holds after the reset.
            var wasErased = _serialPortService.SendServerEraseDeviceSettingCommand();

            if (wasErased)
            {
                RefreshDeviceThread(state);
            }
            else
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Error);
            }
        }

        void ZigbeeChannelDeviceSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Checks the flag early, on top of the same check inside
            // PublishArmoryDeviceChangedEvent, and ignores every other property change.
            if (e.PropertyName != GetPropertyName<ZigbeeChannelDeviceSettingViewModel>(c => c.ZigbeeChannel) || !_shouldPublish) return;

            PublishArmoryDeviceChangedEvent();
        }

        #endregion

        #region Private Fields

        readonly IEventHub _eventHub;
        readonly IArmoryService _armoryService;
        readonly ISerialPortService _serialPortService;
        /// <summary>
        /// Starts false, so nothing is published until a sync or refresh first turns it on.
        /// </summary>
        bool _shouldPublish;

        #endregion
    }
}
