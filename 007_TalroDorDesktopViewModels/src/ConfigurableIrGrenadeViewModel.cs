/*
 * Runs the configuration page for an IR grenade device. The constructor creates one setting view
 * model per device setting, and all of them share the serial port service. Refresh and Reset read
 * those settings back on a thread-pool thread, and Reset first sends an erase command. Status,
 * mileage and Zigbee address values are copied into this object's bindable properties. User edits
 * to name, group, channel or local id are published on the event hub as
 * ArmoryDeviceChangedEventArgs. A synchronization event from another sender loads the stored
 * device data into the page. The _shouldPublish flag is shared across these paths: it starts false
 * and is cleared while refresh or sync write values, so their writes are not echoed back as
 * changes.
 */
using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableIrGrenadeViewModel : IceSubPageViewModel<ConfigurableIrGrenadeViewModel>, Interfaces.IConfigurableDeviceViewModel, IDisposable
    {
        private readonly Data.Services.IArmoryService _armoryService;
        private readonly PelbeNo.Common.IEventHub _eventHub;
        private readonly PelbeNo.IO.Ports.Services.ISerialPortService _serialPortService;
        /// <summary>
        /// Owns every setting view model created in the constructor and is disposed with this
        /// object. Its AreAnyDeviceSettingsProcessing flag gates CanRefresh, CanUpdate and
        /// CanReset.
        /// </summary>
        private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

        private bool _disposed;
        /// <summary>
        /// Stays false until a refresh or a matching sync has finished, and is also false while
        /// either is running. PublishArmoryDeviceChangedEvent and both setting handlers return
        /// early while it is false, and CanReset requires it to be true.
        /// </summary>
        private bool _shouldPublish;

        /// <summary>
        /// Resolves the event hub and armory service from the shared container and delegates to the
        /// full constructor.
        /// </summary>
        public ConfigurableIrGrenadeViewModel(ISerialPortService serialPortService)
            : this(serialPortService, PelbeNo.Common.Container.GetObject<PelbeNo.Common.IEventHub>(), PelbeNo.Common.Container.GetObject<Data.Services.IArmoryService>())
        {
        }
        public ConfigurableIrGrenadeViewModel(ISerialPortService serialPortService, PelbeNo.Common.IEventHub eventHub, Data.Services.IArmoryService armoryService)
        {
            _serialPortService = serialPortService;
            _eventHub = eventHub;
            _armoryService = armoryService;

            ArmoryDeviceGroups = new ConcurrentObservableCollection<ArmoryDeviceGroup>();

            // Unsubscribed in Dispose. The handler ignores events whose sender is this instance.
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);

            // The command passes forceRefresh true, so Refresh itself does not re-check
            // CanRefresh. Only the can-execute predicate keeps the command disabled while settings
            // are processing.
            RefreshCommand = new RelayCommand(x => Refresh(true, false), x => CanRefresh);
            ResetCommand = new RelayCommand(Reset, CanReset);

            // Settings.
            this.ArmingMillisecondsDeviceSettingViewModel = _deviceSettingsCollection.Add(new ArmingMillisecondsDeviceSettingViewModel(serialPortService));
            this.DetonationMillisecondsDeviceSettingViewModel = _deviceSettingsCollection.Add(new DetonationMillisecondsDeviceSettingViewModel(serialPortService));
            this.DetonationFrequencyMillisecondsDeviceSettingViewModel = _deviceSettingsCollection.Add(new DetonationFrequencyMillisecondsDeviceSettingViewModel(serialPortService));
            this.DeviceStatusSettingViewModel = _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
            this.IrLedOuputDeviceSettingViewModel = _deviceSettingsCollection.Add(new IrLedOuputDeviceSettingViewModel(serialPortService));
            this.LocalIdDeviceSettingViewModel = _deviceSettingsCollection.Add(new LocalIdDeviceSettingViewModel(serialPortService));
            this.RecoveryMillisecondsSettingViewModel = _deviceSettingsCollection.Add(new RecoveryMillisecondsSettingViewModel(serialPortService));
            this.TeamColorSettingViewModel = _deviceSettingsCollection.Add(new TeamColorSettingViewModel(serialPortService));
            this.ZigbeeChannelDeviceSettingViewModel = _deviceSettingsCollection.Add(new ZigbeeChannelDeviceSettingViewModel(serialPortService));
            
            // Subscribe to setting changes.
            this.DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
            // Only these three settings are observed. Status changes feed mileage, serial number
            // and status events, while local id and channel edits are published as device changes.
            this.LocalIdDeviceSettingViewModel.PropertyChanged += LocalIdDeviceSettingViewModel_PropertyChanged;
            this.ZigbeeChannelDeviceSettingViewModel.PropertyChanged += ZigbeeChannelDeviceSettingViewModel_PropertyChanged;
        }

        private void LocalIdDeviceSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Returns for any other property, and for LocalId changes made while publishing is
            // suppressed, such as those written during sync, refresh or before initialization.
            if (e.PropertyName != GetPropertyName<LocalIdDeviceSettingViewModel>(c => c.LocalId) || !_shouldPublish)
                return;

            PublishArmoryDeviceChangedEvent();
        }

        /// <summary>
        /// Raised at the end of a matching synchronization, after the stored name, group, channel
        /// and local id have been applied.
        /// </summary>
        public event EventHandler InitComplete;

        /// <summary>
        /// Gets the arming milliseconds device setting view model.
        /// </summary>
        /// <value>
        /// The arming milliseconds device setting view model.
        /// </value>
        public ArmingMillisecondsDeviceSettingViewModel ArmingMillisecondsDeviceSettingViewModel { get; }

        /// <summary>
        /// Gets or sets the armory device group.
        /// </summary>
        /// <value>
        /// The armory device group.
        /// </value>
        public ArmoryDeviceGroup ArmoryDeviceGroup
        {
            get => GetValue(c => c.ArmoryDeviceGroup);
            set
            {
                // The value is stored before publishing so the event carries the new group.
                // Assignments made during sync do not publish, because _shouldPublish is false at
                // that point.
                SetValue(c => c.ArmoryDeviceGroup, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        /// <summary>
        /// Gets or sets the armory device groups.
        /// </summary>
        /// <value>
        /// The armory device groups.
        /// </value>
        public ConcurrentObservableCollection<ArmoryDeviceGroup> ArmoryDeviceGroups { get => GetValue(c => c.ArmoryDeviceGroups); set => SetValue(c => c.ArmoryDeviceGroups, value); }

        /// <summary>
        /// True only when no setting has a request in flight, which RefreshDevice guarantees by
        /// marking all settings Processing before queuing work.
        /// </summary>
        public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
        /// <summary>
        /// This device type never offers the unassign action.
        /// </summary>
        public bool CanUnassign => false;
        public bool CanUpdate => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

        public string DeviceName
        {
            get => GetValue(c => c.DeviceName);
            set
            {
                // Null, empty or whitespace-only names are dropped without storing or publishing.
                // For example, "  " trims to "" and the previous name stays.
                if (String.IsNullOrEmpty(value?.Trim())) return;

                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public bool DisplayMileage => Mileage.HasValue;

        /// <summary>
        /// Gets the detonation frequency milliseconds device setting view model.
        /// </summary>
        /// <value>
        /// The detonation frequency milliseconds device setting view model.
        /// </value>
        public DetonationFrequencyMillisecondsDeviceSettingViewModel DetonationFrequencyMillisecondsDeviceSettingViewModel { get; }

        /// <summary>
        /// Gets the detonation milliseconds device setting view model.
        /// </summary>
        /// <value>
        /// The detonation milliseconds device setting view model.
        /// </value>
        public DetonationMillisecondsDeviceSettingViewModel DetonationMillisecondsDeviceSettingViewModel { get; }

        /// <summary>
        /// Gets the device status setting view model.
        /// </summary>
        /// <value>
        /// The device status setting view model.
        /// </value>
        public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }

        public override string DisplayName => DisplayResources.irGernade;

        /// <summary>
        /// Gets or sets the ir grenade mode.
        /// </summary>
        /// <value>
        /// The ir grenade mode.
        /// </value>
        public IrGrenadeMode IrGrenadeMode
        {
            get => GetValue(c => c.IrGrenadeMode);
            set
            {
                SetValue(c => c.IrGrenadeMode, value);
                // The mode is written to the device as its local id by casting the enum value to
                // short. That assignment raises LocalId's PropertyChanged, which publishes a
                // device change when publishing is enabled.
                this.LocalIdDeviceSettingViewModel.LocalId = (short)value;
            }
        }

        public Guid Id { get => GetValue(c => c.Id); set => SetValue(c => c.Id, value); }

        /// <summary>
        /// Gets the ir led ouput device setting view model.
        /// </summary>
        /// <value>
        /// The ir led ouput device setting view model.
        /// </value>
        public IrLedOuputDeviceSettingViewModel IrLedOuputDeviceSettingViewModel { get; }

        /// <summary>
        /// Gets the local identifier device setting view model.
        /// </summary>
        /// <value>
        /// The local identifier device setting view model.
        /// </value>
        public LocalIdDeviceSettingViewModel LocalIdDeviceSettingViewModel { get; }

        /// <summary>
        /// DisplayMileage is passed as a dependent property so bindings re-evaluate it whenever
        /// mileage changes between null and a value.
        /// </summary>
        public long? Mileage { get => GetValue(c => c.Mileage); set => SetValue(c => c.Mileage, value, x => x.DisplayMileage); }

        public RecoveryMillisecondsSettingViewModel RecoveryMillisecondsSettingViewModel { get; }

        public ICommand ResetCommand { get => GetValue(c => c.ResetCommand); set => SetValue(c => c.ResetCommand, value); }

        public RelayCommand RefreshCommand { get => GetValue(c => c.RefreshCommand); set => SetValue(c => c.RefreshCommand, value); }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <value>
        /// The serial number.
        /// </value>
        public string SerialNumber { get => GetValue(c => c.SerialNumber); set => SetValue(c => c.SerialNumber, value); }

        public TeamColorSettingViewModel TeamColorSettingViewModel { get; }

        public ZigbeeChannelDeviceSettingViewModel ZigbeeChannelDeviceSettingViewModel { get; }

        /// <summary>
        /// When forceRefresh is false, the refresh is skipped while any setting is still
        /// processing.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? reassignLocalId)
        {
            if (forceRefresh || CanRefresh)
            {
                RefreshDevice();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Guards against a second dispose running the cleanup and base dispose again.
            if (_disposed) return;

            if (disposing)
            {
                // Detaches the handlers so the setting view models no longer call back into this
                // object.
                this.DeviceStatusSettingViewModel.PropertyChanged -= DeviceStatusSettingViewModel_PropertyChanged;
                this.ZigbeeChannelDeviceSettingViewModel.PropertyChanged -= ZigbeeChannelDeviceSettingViewModel_PropertyChanged;

                _deviceSettingsCollection.Dispose();

                _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);
            }

            _disposed = true;

            base.Dispose(disposing);
        }

        private bool CanReset(object arg)
        {
            // Disallowed until an initial refresh or sync has completed, and while any setting
            // request is running.
            return _shouldPublish && !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
        }

        private void DeviceStatusSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
            {
                // ClientStatusResponse is cast to IUsbArmoryDevice, so a non-null response of
                // another type throws here. The local id comes from GetLocalId, so it is never
                // zero or negative.
                var eventArgs = new ArmoryDeviceStatusRetrievedEventArgs(this, (PelbeNo.IO.Ports.UsbDevice.IUsbArmoryDevice)this.DeviceStatusSettingViewModel.ClientStatusResponse, GetLocalId());
                _eventHub.Publish(eventArgs);
            }
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.Mileage))
            {
                // Mirrors the mileage reported by the device; the setter also refreshes
                // DisplayMileage.
                this.Mileage = this.DeviceStatusSettingViewModel.Mileage;
            }
            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ZigbeeAddress))
            {
                // The serial number shown for the device is its Zigbee address as reported in the
                // status.
                this.SerialNumber = this.DeviceStatusSettingViewModel.ZigbeeAddress;
            }
        }

        /// <summary>
        /// Gets the local identifier.
        /// </summary>
        /// <returns></returns>
        private short GetLocalId()
        {
            // Falls back to 2040 when the local id is zero or negative. For example, LocalId 0
            // yields 2040, while LocalId 2041 is returned unchanged.
            return this.LocalIdDeviceSettingViewModel.LocalId > 0 ? this.LocalIdDeviceSettingViewModel.LocalId : (short)2040;
        }

        /// <summary>
        /// Called when armory synchronize occurred.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnArmorySynchronizeOccurred(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Skips synchronizations this instance started, so its own published changes are not
            // reloaded.
            if (this.Equals(obj.Sender)) return;

            // The identity is built from the current Id and the device's Zigbee address. The first
            // device in the update that IsMatch accepts is used, and an unmatched sync changes
            // nothing.
            var identity = new ArmoryDeviceIdentity(id: this.Id, zigbeeAddress: this.DeviceStatusSettingViewModel.ZigbeeAddress);
            var armoryDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);
            if (armoryDevice is null) return;

            // Suppresses publishing so that applying stored values below does not publish them
            // back as user edits.
            _shouldPublish = false;

            // Adopts the stored Id only when this page has none yet; an existing Id is kept.
            if(this.Id.IsEmpty())
            {
                this.Id = armoryDevice.Id;
            }

            var armoryDeviceGroups = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).OrderBy(x => x.Name).ToList();
            // Blocks until the UI-thread replacement of the group list completes, so the
            // collection already holds the groups before a selection from them is assigned.
            this.ArmoryDeviceGroups.ClearAndAddRangeOnUi(armoryDeviceGroups).GetAwaiter().GetResult();
            // Becomes null when no loaded group has the device's group id.
            this.ArmoryDeviceGroup = armoryDeviceGroups.FirstOrDefault(x => x.Id == armoryDevice.ArmoryDeviceGroupId);

            // An empty or whitespace stored name is rejected by the setter, leaving the current
            // name.
            this.DeviceName = armoryDevice.DeviceName;
            this.ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel = armoryDevice.ZigbeeChannel;
            this.LocalIdDeviceSettingViewModel.LocalId = armoryDevice.SetLocalId;

            // SetValue is used instead of the IrGrenadeMode setter so the mode is shown without
            // writing LocalId back. Local ids other than 2040 and 2041 leave the mode unchanged.
            if (this.LocalIdDeviceSettingViewModel.LocalId == 2040)
            {
                SetValue(c => c.IrGrenadeMode, IrGrenadeMode.Red);
            }
            if (this.LocalIdDeviceSettingViewModel.LocalId == 2041)
            {
                SetValue(c => c.IrGrenadeMode, IrGrenadeMode.OffRed);
            }

            // Publishing resumes only after every stored value has been applied.
            _shouldPublish = true;

            this.InitComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Publishes the armory device changed event.
        /// </summary>
        private void PublishArmoryDeviceChangedEvent()
        {
            if (!_shouldPublish) return;

            // When no group is selected, the facility id is sent in place of a group id.
            var eventArgs = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(this.Id)
                .SetZigbeeAddress(this.DeviceStatusSettingViewModel.ZigbeeAddress)
                .SetZigbeeChannel(this.ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel)
                .SetLocalId(this.LocalIdDeviceSettingViewModel.LocalId)
                .SetName(this.DeviceName)
                .SetArmoryDeviceGroup(this.ArmoryDeviceGroup?.Id ?? this.GetFacilityId())
                .Build();

            _eventHub.Publish(eventArgs);
        }

        /// <summary>
        /// Refreshes the device.
        /// </summary>
        private void RefreshDevice()
        {
            // Marking every setting Processing first makes CanRefresh, CanUpdate and CanReset
            // false before the worker starts, preventing a second refresh from being queued.
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);

            ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
        }

        /// <summary>
        /// Refreshes the device thread.
        /// </summary>
        /// <param name="state">The state.</param>
        private void RefreshDeviceThread(object state)
        {
            try
            {
                // Values read from the device raise PropertyChanged on the settings, and this
                // keeps them from being published as edits.
                _shouldPublish = false;

                // Reads every setting from the device on this worker thread. A
                // CombatDesktopException at any point marks every setting Failed rather than
                // Completed.
                _deviceSettingsCollection.Request();
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Completed);
            }
            catch (Helpers.CombatDesktopException)
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failed);
            }
            finally
            {
                // Runs after success and after a caught failure, so publishing is re-enabled
                // either way.
                this._shouldPublish = true;
            }
        }

        private void Reset(object obj)
        {
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);

            ThreadPool.QueueUserWorkItem(ResetThread);
        }

        private void ResetThread(object state)
        {
            // Erases the settings stored on the device before reading them back.
            var success = _serialPortService.SendServerEraseDeviceSettingCommand();

            if (success)
            {
                // Refreshes on the same worker thread, and the settings stay Processing until the
                // read finishes.
                RefreshDeviceThread(state);
            }
            else
            {
                // On a failed erase every setting is marked Failed, no read-back happens, and
                // _shouldPublish is left as it was.
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Failed);
            }
        }

        private void ZigbeeChannelDeviceSettingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Returns for other properties and while publishing is suppressed, so channel values
            // set by sync or refresh are not published.
            if (e.PropertyName != GetPropertyName<ZigbeeChannelDeviceSettingViewModel>(c => c.ZigbeeChannel) || !_shouldPublish)
                return;

            PublishArmoryDeviceChangedEvent();
        }
    }
}
