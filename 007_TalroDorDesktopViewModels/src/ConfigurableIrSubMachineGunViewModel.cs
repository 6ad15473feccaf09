/*
 * View model for a configurable infrared sub machine gun page. It reads, resets and exposes the
 * device's settings over a serial port and keeps them in step with the armory through an event
 * hub. The constructor builds one setting view model per device setting and registers each in a
 * shared collection, which refresh and reset drive as a group on a thread-pool thread. Status
 * changes from the device are copied into local properties and published so the armory can match
 * the device. Armory sync events flow back to fill in identity, group, name, channel and local id,
 * while _shouldPublish keeps those writes from being echoed back as change events.
 */
#region Using

using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;
using Container = PelbeNo.Common.Container;

#endregion

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableIrSubMachineGunViewModel : IceSubPageViewModel<ConfigurableIrSubMachineGunViewModel>,
        IConfigurableDeviceViewModel
    {
        #region Fields

        private readonly IArmoryService _armoryService;
        private readonly IEventHub _eventHub;
        private readonly ISerialPortService _serialPortService;

        /// <summary>
        /// Gate read by PublishArmoryDeviceChangedEvent and the Zigbee channel handler. It starts
        /// false, so no change events go out until a refresh thread finishes or an armory sync has
        /// been applied.
        /// </summary>
        private bool _shouldPublish;
        /// <summary>
        /// Owns every setting view model created in the constructor. Its processing flag drives
        /// CanRefresh, and it is disposed together with this view model.
        /// </summary>
        private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

        #endregion

        #region Constructors

        /// <summary>
        /// The lock on this and the Disposed check make repeated calls do nothing. Managed cleanup
        /// happens only when disposing is true: it unhooks both PropertyChanged handlers, disposes
        /// the settings collection, and removes the sync subscription so the hub no longer calls
        /// into this instance.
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
        /// Resolves the event hub and armory service from Container, then chains to the constructor
        /// that takes them explicitly.
        /// </summary>
        public ConfigurableIrSubMachineGunViewModel(ISerialPortService serialPortService, bool isInBootloader)
            : this(serialPortService, isInBootloader, Container.GetObject<IEventHub>(),
                Container.GetObject<IArmoryService>())
        {
        }

        public ConfigurableIrSubMachineGunViewModel(ISerialPortService serialPortService, bool isInBootloader, IEventHub eventHub, 
            IArmoryService armoryService)
        {
            _eventHub = eventHub;
            _armoryService = armoryService;
            _serialPortService = serialPortService;

            // Paired with the Unsubscribe in Dispose.
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);

            // Reset and Refresh are enabled only while no setting is processing. The two laser
            // data commands are always enabled.
            ResetCommand = new RelayCommand(ResetDevice, x => CanRefresh);
            // Passes forceRefresh as true, so the command refreshes even if CanRefresh has become
            // false between the enable check and execution.
            RefreshCommand = new RelayCommand(x => Refresh(true, false), x => CanRefresh);
            GetLaserDataCommand = new RelayCommand(x => GetLaserData(), x => true);
            CloseLaserDataCommand = new RelayCommand(x => CloseLaserData(), x => true);

            // Add hands back the setting it registers. Each setting is therefore stored in the
            // collection for bulk Request and status changes, and is also exposed through its own
            // property.
            DeviceStatusSettingViewModel =
                _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
            ZigbeeChannelDeviceSettingViewModel = _deviceSettingsCollection.Add(new ZigbeeChannelDeviceSettingViewModel(serialPortService));
            GunOutputModeSettingViewModel = _deviceSettingsCollection.Add(new GunOutputModeSettingViewModel(serialPortService));
            LocalIdDeviceSettingViewModel = _deviceSettingsCollection.Add(new LocalIdDeviceSettingViewModel(serialPortService));
            MagazineSizeDeviceSettingViewModel = _deviceSettingsCollection.Add(new MagazineSizeDeviceSettingViewModel(serialPortService));
            // This setting is given InfraredSubMachineGun, while the core device type setting
            // below is given ConfigurableInfraredSubMachineGun and the bootloader flag.
            MagazineIgnoreDeviceSettingViewModel = _deviceSettingsCollection.Add(new MagazineIgnoreDeviceSettingViewModel(serialPortService, DeviceType.InfraredSubMachineGun));
            LaserLaneTypeSettingViewModel = _deviceSettingsCollection.Add(new LaserLaneTypeSettingViewModel(serialPortService));
            CoreDeviceTypeSettingViewModel =
                    _deviceSettingsCollection.Add(new CoreDeviceTypeSettingViewModel(serialPortService,
                    DeviceType.ConfigurableInfraredSubMachineGun, isInBootloader));
            // Four lane timing settings, numbered 1 through 4, all registered in the same
            // collection.
            LaserLaneTimingSettingViewModels = new List<LaserLaneTimingSettingViewModel>()
                {
                    _deviceSettingsCollection.Add(new LaserLaneTimingSettingViewModel(serialPortService,1)),
                    _deviceSettingsCollection.Add(new LaserLaneTimingSettingViewModel(serialPortService,2)),
                    _deviceSettingsCollection.Add(new LaserLaneTimingSettingViewModel(serialPortService,3)),
                    _deviceSettingsCollection.Add(new LaserLaneTimingSettingViewModel(serialPortService,4))
                };
            LaserModeSettingViewModel = _deviceSettingsCollection.Add(new LaserModeSettingViewModel(serialPortService));

            // Only these two settings are observed. Status changes feed the local properties, and
            // channel changes trigger a publish.
            DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
            ZigbeeChannelDeviceSettingViewModel.PropertyChanged += ZigbeeChannelDeviceSettingViewModel_PropertyChanged;
        }

        #endregion

        #region IConfigurableDeviceViewModel Implementation

        public event EventHandler InitComplete;

        /// <summary>
        /// Maps each armory group Id to its name. It is filled from the armory service when a
        /// matching sync arrives.
        /// </summary>
        public Dictionary<Guid, string> AvailableGroupNames
        {
            get { return GetValue<Dictionary<Guid, string>>(c => c.AvailableGroupNames); }
            set { SetValue(c => c.AvailableGroupNames, value); }
        }

        /// <summary>
        /// When we are not performing any sync/refresh action.
        /// </summary>
        public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

        public bool CanUnassign => false;

        /// <summary>
        /// Equal to CanRefresh
        /// </summary>
        public bool CanUpdate => CanRefresh;

        /// <summary>
        /// The name of the Device
        /// </summary>
        public string DeviceName
        {
            get { return GetValue<string>(c => c.DeviceName); }
            set
            {
                // A null, empty or whitespace-only value is ignored and nothing is published. Any
                // other value is stored untrimmed and published, subject to _shouldPublish.
                if (string.IsNullOrEmpty(value?.Trim())) return;
                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

        public bool DisplayMileage => Mileage.HasValue;

        public override string DisplayName => DisplayResources.IRSMG;

        public GunOutputModeSettingViewModel GunOutputModeSettingViewModel { get; }

        public Guid Id
        {
            get { return GetValue<Guid>(c => c.Id); }
            set { SetValue(c => c.Id, value); }
        }

        public LocalIdDeviceSettingViewModel LocalIdDeviceSettingViewModel { get; }
        public MagazineSizeDeviceSettingViewModel MagazineSizeDeviceSettingViewModel { get; }
        public CoreDeviceTypeSettingViewModel CoreDeviceTypeSettingViewModel { get; }

        public long? Mileage
        {
            get { return GetValue<long?>(c => c.Mileage); }
            set
            {
                // DisplayMileage is passed along with the value so the flag derived from Mileage
                // is refreshed together with it.
                SetValue(c => c.Mileage, value, x => x.DisplayMileage);
            }
        }

        public RelayCommand RefreshCommand
        {
            get { return GetValue<RelayCommand>(c => c.RefreshCommand); }
            set { SetValue(c => c.RefreshCommand, value); }
        }

        public ICommand ResetCommand
        {
            get { return GetValue<ICommand>(c => c.ResetCommand); }
            set { SetValue(c => c.ResetCommand, value); }
        }

        public ICommand GetLaserDataCommand
        {
            get { return GetValue<ICommand>(c => c.GetLaserDataCommand); }
            set { SetValue(c => c.GetLaserDataCommand, value); }
        }

        public ICommand CloseLaserDataCommand
        {
            get { return GetValue<ICommand>(c => c.CloseLaserDataCommand); }
            set { SetValue(c => c.CloseLaserDataCommand, value); }
        }

        public KeyValuePair<Guid, string> SelectedGroupName
        {
            get { return GetValue<KeyValuePair<Guid, string>>(c => c.SelectedGroupName); }
            set
            {
                // A group change publishes a change event unless publishing is currently
                // suppressed.
                SetValue(c => c.SelectedGroupName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public string SerialNumber
        {
            get { return GetValue<string>(c => c.SerialNumber); }
            set { SetValue(c => c.SerialNumber, value); }
        }

        public ZigbeeChannelDeviceSettingViewModel ZigbeeChannelDeviceSettingViewModel { get; }

        public LaserLaneTypeSettingViewModel LaserLaneTypeSettingViewModel { get; }

        public List<LaserLaneTimingSettingViewModel> LaserLaneTimingSettingViewModels { get; }

        public LaserModeSettingViewModel LaserModeSettingViewModel { get; }

        public string LaserData
        {
            get { return GetValue<string>(c => c.LaserData); }
            set { SetValue(c => c.LaserData, value); }
        }

        public bool CanSetLaserMode
        {
            get { return GetValue<bool>(c => c.CanSetLaserMode); }
            set { SetValue(c => c.CanSetLaserMode, value); }
        }

        public MagazineIgnoreDeviceSettingViewModel MagazineIgnoreDeviceSettingViewModel { get; }

        /// <summary>
        /// Refreshes when forced or when no setting is processing. Otherwise the call does nothing.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            if (forceRefresh || CanRefresh)
            {
                RefreshDevice();
            }
        }

        #endregion IConfigurableDeviceViewModel Implementation

        public void GetLaserData()
        {
            // The request runs synchronously on the caller's thread. The result is a header line
            // followed by the response data: name "Gun A" with version "2.21.0" gives "Gun A
            // v2.21.0\r\n" plus the data. A missing status yields "Gun A v\r\n", and a null
            // response leaves only the header.
            ClientLaserDataResponse response = _serialPortService.SendServerRequestLaserData();
            string deviceVersion = DeviceStatusSettingViewModel?.ClientStatusResponse?.ApplicationVersion;

            LaserData = $"{DeviceName} v{deviceVersion}\r\n" + response?.Data;
        }

        public void CloseLaserData()
        {
            // Setting LaserData to null clears the displayed laser text.
            LaserData = null;
        }

        private void DeviceStatusSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A newly received, non-null status is published together with a local id, so a
            // listener can match this device to an armory entry.
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse) &&
                DeviceStatusSettingViewModel.ClientStatusResponse != null)
            {
                //publish an event with the information from the device that can later be used to match to an Armory Device
                ArmoryDeviceStatusRetrievedEventArgs args = new ArmoryDeviceStatusRetrievedEventArgs(this,
                    DeviceStatusSettingViewModel.ClientStatusResponse, GetLocalId());
                _eventHub.Publish(args);
            }

            // Mirrors the status setting's mileage, which in turn updates DisplayMileage.
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.Mileage))
            {
                Mileage = DeviceStatusSettingViewModel.Mileage;
            }

            // The Zigbee address reported by the device becomes this view model's SerialNumber.
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ZigbeeAddress))
            {
                SerialNumber = DeviceStatusSettingViewModel.ZigbeeAddress;
            }

            // Laser mode can be set only when the parsed application version is strictly greater
            // than 2.20.0. For example, 2.20.0 gives false and 2.20.1 gives true. When the status
            // becomes null, CanSetLaserMode keeps its previous value.
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
            {
                //disables the Set Laser Mode radio buttons
                if (DeviceStatusSettingViewModel.ClientStatusResponse != null)
                {
                    var deviceVersion =
                        VersionValidationUtility.ParseSoftwareVersionInformation(
                            DeviceStatusSettingViewModel.ClientStatusResponse.ApplicationVersion);
                    Version minimumVersion = new Version(2, 20, 0);

                    CanSetLaserMode = deviceVersion > minimumVersion;
                }
            }
        }

        /// <summary>
        /// A positive local id read from the device is used as is. Zero or a negative value asks
        /// the armory service for the next infrared local id in the current facility.
        /// </summary>
        private short GetLocalId()
        {
            return LocalIdDeviceSettingViewModel.LocalId > 0
                ? LocalIdDeviceSettingViewModel.LocalId
                : _armoryService.GetNextInfraredLocalId(GetFacilityId());
        }

        /// <summary>
        /// Ignores syncs this instance sent itself, and syncs containing no device that matches
        /// this one's Id, short range id and Zigbee address. Publishing is off while the armory
        /// values are applied, so the setters below do not echo change events. Id is taken from the
        /// armory only if it is still empty. An empty DeviceName from the armory is skipped by its
        /// setter. InitComplete is raised afterward.
        /// </summary>
        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            if (Equals(obj.Sender))
                return;

            ArmoryDeviceIdentity identity = new ArmoryDeviceIdentity(Id,
                DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId, DeviceStatusSettingViewModel.ZigbeeAddress);
            var device = obj.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);
            if (device == null) return;

            _shouldPublish = false;

            if (Id.IsEmpty()) Id = device.Id;

            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);
            ArmoryDevice armoryDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());
            SelectedGroupName = new KeyValuePair<Guid, string>(armoryDevice.ArmoryDeviceGroupId, armoryDevice.ArmoryDeviceGroup.Name);
            DeviceName = device.DeviceName;
            ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel = device.ZigbeeChannel;
            LocalIdDeviceSettingViewModel.LocalId = device.SetLocalId;

            _shouldPublish = true;

            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Does nothing while publishing is suppressed. The device type is chosen by
        /// Has785NanoMeterLaser: true gives ConfigurableArmoredInfraredSubMachineGun, false gives
        /// InfraredSubMachineGun.
        /// </summary>
        private void PublishArmoryDeviceChangedEvent()
        {
            if (_shouldPublish == false)
                return;
            //publish an event with the information from the device that can later be used to match to an Armory Device
            ArmoryDeviceChangedEventArgs args = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(Id)
                .SetInfraredAddress(DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId)
                .SetZigbeeAddress(DeviceStatusSettingViewModel.ZigbeeAddress)
                .SetName(DeviceName)
                .SetZigbeeChannel(ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel)
                .SetArmoryDeviceGroup(SelectedGroupName.Key)
                .SetDeviceType(DeviceStatusSettingViewModel.Has785NanoMeterLaser ? DeviceType.ConfigurableArmoredInfraredSubMachineGun : DeviceType.InfraredSubMachineGun)
                .Build();
            _eventHub.Publish(args);
        }

        /// <summary>
        /// Marks every setting Waiting on the calling thread, then queues the serial requests to
        /// the thread pool so the caller is not blocked.
        /// </summary>
        private void RefreshDevice()
        {
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Waiting);
            ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
        }

        /// <summary>
        /// Publishing stays off while Request applies the values read from the device, so those
        /// updates are not published as user changes. The finally block turns it back on even after
        /// a failure. Only CombatDesktopException is turned into Error statuses.
        /// </summary>
        private void RefreshDeviceThread(object state)
        {
            try
            {
                _shouldPublish = false;
                _deviceSettingsCollection.Request();
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Synchronized);
            }
            catch(CombatDesktopException)
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Error);
            }
            finally
            {
                _shouldPublish = true;
            }
        }

        /// <summary>
        /// Marks every setting Waiting, then runs the erase on a thread-pool thread.
        /// </summary>
        private void ResetDevice(object o)
        {
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Waiting);
            ThreadPool.QueueUserWorkItem(ResetDeviceThread);
        }

        private void ResetDeviceThread(object state)
        {
            // A successful erase is followed by a full re-read on the same worker thread. A failed
            // erase marks every setting Error without reading anything.
            var ret = _serialPortService.SendServerEraseDeviceSettingCommand();
            if (ret)
            {
                RefreshDeviceThread(state);
            }
            else
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Error);
            }
        }

        /// <summary>
        /// Only changes to ZigbeeChannel publish, and only while publishing is enabled. Other
        /// property changes on this setting are ignored.
        /// </summary>
        private void ZigbeeChannelDeviceSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != GetPropertyName<ZigbeeChannelDeviceSettingViewModel>(c => c.ZigbeeChannel) ||
                _shouldPublish == false) return;
            PublishArmoryDeviceChangedEvent();
        }
    }
}
