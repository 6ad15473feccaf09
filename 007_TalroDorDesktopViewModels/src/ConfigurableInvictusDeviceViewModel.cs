/*
 * Groups the per-setting view models of one device behind a single serial port service, refreshes
 * or resets them all on a thread-pool thread, and keeps the device in step with the armory through
 * the event hub. The constructor subscribes to armory synchronize events and to property changes
 * of the status and Zigbee channel settings, and Dispose removes all three. The _shouldPublish
 * flag gates outgoing device-changed events: it is cleared while a refresh or a synchronize writes
 * values, so those writes publish nothing, and set again afterwards. Status responses read from
 * the device are republished with a local id, taken from the device or obtained from the armory
 * service.
 */
#region

using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
#endregion

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableInvictusDeviceViewModel : IceSubPageViewModel<ConfigurableInvictusDeviceViewModel>, IConfigurableDeviceViewModel, IDisposable
    {
        /// <summary>
        /// Set once teardown has run, so a second Dispose call returns before unsubscribing or
        /// disposing the collection again.
        /// </summary>
        private bool _disposed;
        

        private readonly Data.Services.IArmoryService _armoryService;
        private readonly IEventHub _eventHub;

        private readonly ISerialPortService _serialPortService;
        /// <summary>
        /// Starts false, so no change event is published until a synchronize or a refresh has
        /// finished at least once.
        /// </summary>
        private bool _shouldPublish;

        
        protected override void Dispose(bool disposing)
        {
            if (_disposed) return;

            if (disposing)
            {
                // Undoes the handlers attached in the constructor; the settings would otherwise
                // keep calling into this view model after it is disposed.
                DeviceStatusSettingViewModel.PropertyChanged -= DeviceStatusSettingViewModel_PropertyChanged;
                ZigbeeChannelDeviceSettingViewModel.PropertyChanged -= ZigbeeChannelDeviceSettingViewModel_PropertyChanged;
                _deviceSettingsCollection.Dispose();
                _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);
            }

            _disposed = true;
            base.Dispose(disposing);
        }
        /// <summary>
        /// Resolves the event hub and armory service from Container and passes them to the full
        /// constructor.
        /// </summary>
        public ConfigurableInvictusDeviceViewModel(ISerialPortService serialPortService, bool isInBootloader) : this(serialPortService, isInBootloader, Container.GetObject<IEventHub>(), Container.GetObject<Data.Services.IArmoryService>())
        {
        }

        private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

        public ConfigurableInvictusDeviceViewModel(ISerialPortService serialPortService, bool isInBootloader, IEventHub eventHub, Data.Services.IArmoryService armoryService)
        {
            _eventHub = eventHub;
            _armoryService = armoryService;
            _serialPortService = serialPortService;

            // This subscription stays active until Dispose, which unsubscribes the same handler.
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);

            // Both commands are disabled while any setting in the collection is still processing.
            ResetCommand = new RelayCommand(ResetDevice, c => CanRefresh);
            RefreshCommand = new RelayCommand(x => Refresh(true, false), c => CanRefresh);

            // Add returns the setting it was given, so each property holds the same instance that
            // the collection requests, sets statuses on and disposes.
            DeviceStatusSettingViewModel = _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
            NameSettingViewModel = _deviceSettingsCollection.Add(new NameSettingViewModel(serialPortService));
            GunOutputModeSettingViewModel = _deviceSettingsCollection.Add(new GunOutputModeSettingViewModel(serialPortService));
            LocalIdDeviceSettingViewModel = _deviceSettingsCollection.Add(new LocalIdDeviceSettingViewModel(serialPortService));
            ZigbeeChannelDeviceSettingViewModel = _deviceSettingsCollection.Add(new ZigbeeChannelDeviceSettingViewModel(serialPortService));
            SmartDeviceDisplaySettingViewModel = _deviceSettingsCollection.Add(new SmartDeviceDisplaySettingViewModel(serialPortService));
            HalfTriggerSettingViewModel = _deviceSettingsCollection.Add(new HalfTriggerSettingViewModel(serialPortService));
            GripTriggerSettingViewModel = _deviceSettingsCollection.Add(new GripTriggerSettingViewModel(serialPortService));
            // Only the core device type setting receives the fixed TestI1 type and the bootloader
            // flag.
            CoreDeviceTypeSettingViewModel = _deviceSettingsCollection.Add(new CoreDeviceTypeSettingViewModel(serialPortService, DeviceType.TestI1, isInBootloader));

            DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
            ZigbeeChannelDeviceSettingViewModel.PropertyChanged += ZigbeeChannelDeviceSettingViewModel_PropertyChanged;
            

        }

        #region Events

        public event EventHandler InitComplete;

        #endregion

        #region Properties

        public Dictionary<Guid, string> AvailableGroupNames { get => GetValue<Dictionary<Guid, string>>(c => AvailableGroupNames); set => SetValue(c => c.AvailableGroupNames, value); }
        public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
        public bool CanUnassign => false;
        public bool CanUpdate => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

        public string DeviceName
        {
            get => GetValue<string>(c => c.DeviceName);
            set
            {
                // Null, empty or whitespace-only names are ignored: for "  " the trimmed value is
                // empty, so nothing is stored, copied to the name setting or published.
                if (string.IsNullOrEmpty(value?.Trim())) return;
                SetValue(c => c.DeviceName, value);
                NameSettingViewModel.Name = value;
                PublishArmoryDeviceChangedEvent();
            }
        }

        public NameSettingViewModel NameSettingViewModel { get; }
        public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

        public override string DisplayName => DisplayResources.Invictus;
        public GunOutputModeSettingViewModel GunOutputModeSettingViewModel { get; }
        public Guid Id { get => GetValue<Guid>(c => c.Id); set => SetValue(c => c.Id, value); }

        public LocalIdDeviceSettingViewModel LocalIdDeviceSettingViewModel { get; }

        public bool DisplayMileage => Mileage.HasValue;

        public long? Mileage
        {
            get => GetValue<long?>(c => c.Mileage);
            // DisplayMileage is passed along because its value is derived from Mileage being
            // non-null.
            set => SetValue(c => c.Mileage, value, x => x.DisplayMileage);
        }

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
        public ZigbeeChannelDeviceSettingViewModel ZigbeeChannelDeviceSettingViewModel { get; }
        public SmartDeviceDisplaySettingViewModel SmartDeviceDisplaySettingViewModel { get; }
        public HalfTriggerSettingViewModel HalfTriggerSettingViewModel { get; }
        public GripTriggerSettingViewModel GripTriggerSettingViewModel { get; }
        public CoreDeviceTypeSettingViewModel CoreDeviceTypeSettingViewModel { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// With forceRefresh true the CanRefresh check is skipped, so a refresh can be queued while
        /// settings are still processing; with false it runs only when none are processing.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            if (forceRefresh || CanRefresh)
            {
                RefreshDevice();
            }
        }

        #endregion

        #region Private Methods

        private void DeviceStatusSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The three checks are independent; each reacts to one property of the status setting.
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
            {
                // The local id is computed at publish time, so a device still without one gets a
                // value from the armory service.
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
        /// <summary>
        /// A positive device local id is used as is; for 0 or a negative value the next infrared
        /// local id for the current facility is asked from the armory service.
        /// </summary>
        private short GetLocalId() => LocalIdDeviceSettingViewModel.LocalId > 0 ? LocalIdDeviceSettingViewModel.LocalId : _armoryService.GetNextInfraredLocalId(GetFacilityId());

        private void OnArmorySynchronizeOccurred(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Ignores synchronize events this instance raised itself.
            if (Equals(obj.Sender)) return;
            // The device is located by this view model's id, infrared id and Zigbee address; with
            // no match nothing is changed and InitComplete is not raised.
            var identity = new ArmoryDeviceIdentity(Id, DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId, DeviceStatusSettingViewModel.ZigbeeAddress);
            var device = obj.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);
            if (device == null) return;
            // Cleared so the DeviceName, group, channel and local id writes below publish no
            // change events.
            _shouldPublish = false;

            // An existing id is kept; the synchronized id is adopted only when this one is empty.
            if (Id.IsEmpty())
            {
                Id = device.Id;
            }

            

            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);

            // Uses Id after it may have been adopted above, so a newly matched device finds its
            // own group.
            var deviceGroup = _armoryService.GetArmoryDevice(Id, GetFacilityId());
            SelectedGroupName = new KeyValuePair<Guid, string>(deviceGroup.ArmoryDeviceGroupId, deviceGroup.ArmoryDeviceGroup.Name);

            DeviceName = device.DeviceName;

            ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel = device.ZigbeeChannel;

            LocalIdDeviceSettingViewModel.LocalId = device.SetLocalId;

            _shouldPublish = true;

            // Raised only after a matching device's values have all been applied and publishing is
            // enabled again.
            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        private void PublishArmoryDeviceChangedEvent()
        {
            // Suppressed during refresh and synchronize, and before the first of them completes.
            if (!_shouldPublish) return;

            var eventArgs = new ArmoryDeviceChangedEventArgs.Builder(this).SetId(Id)
                                                                          .SetInfraredAddress(DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId)
                                                                          .SetZigbeeAddress(DeviceStatusSettingViewModel.ZigbeeAddress)
                                                                          .SetName(DeviceName)
                                                                          .SetZigbeeChannel(ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel)
                                                                          .SetArmoryDeviceGroup(SelectedGroupName.Key).Build();

            _eventHub.Publish(eventArgs);
        }

        private void RefreshDevice()
        {
            // Statuses are set to Processing before queueing, so CanRefresh and CanUpdate turn
            // false at once, before the worker thread starts.
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);
            ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
        }
        private void RefreshDeviceThread(object state)
        {
            try
            {
                _shouldPublish = false;
                // Runs on the worker thread; a CombatDesktopException thrown from the requests
                // marks every setting TimedOut instead of Response.
                _deviceSettingsCollection.Request();
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Response);
            }
            catch (CombatDesktopException)
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.TimedOut);
            }
            finally
            {
                // Publishing is re-enabled whether the requests succeeded or timed out.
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
            // The name is captured before the erase command so it can be put back once the refresh
            // has read the device again.
            var name = NameSettingViewModel.Name;
            var success = _serialPortService.SendServerEraseDeviceSettingCommand();

            if (success)
            {
                // Calls the worker body directly on this thread rather than RefreshDevice, since
                // the statuses are already Processing.
                RefreshDeviceThread(state);
                // Restores the captured name into the name setting after the refresh may have
                // replaced it.
                NameSettingViewModel.Name = name;
            }
            else
            {
                // On a failed erase no refresh runs and _shouldPublish is left as it was.
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.TimedOut);
            }
        }
        private void ZigbeeChannelDeviceSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a Zigbee channel change publishes, and only while publishing is enabled;
            // PublishArmoryDeviceChangedEvent checks the flag again.
            if (e.PropertyName == GetPropertyName<ZigbeeChannelDeviceSettingViewModel>(c => c.ZigbeeChannel) && _shouldPublish)
            {
                PublishArmoryDeviceChangedEvent();
            }
        }
        #endregion
    }
}
