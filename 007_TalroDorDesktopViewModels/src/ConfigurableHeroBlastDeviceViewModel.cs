/*
 * A view model for one HeroBlast device on a serial port. It builds four setting view models that
 * share the port service, keeps them in a DeviceSettingsCollection, and copies status values into
 * its own Mileage and SerialNumber. Armory synchronize events from the event hub fill its Id,
 * groups, name, channel and local id from the armory service. Edits to the name, group or Zigbee
 * channel are published as ArmoryDeviceChangedEventArgs, but only while _shouldPublish is true.
 * Refresh and reset run on thread-pool threads and mark every setting Processing until they
 * finish.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;
using TalroDor.Common.Enums;
using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableHeroBlastDeviceViewModel : IceSubPageViewModel<ConfigurableHeroBlastDeviceViewModel>,
        IConfigurableDeviceViewModel
    {
        private bool           _disposed;
        private readonly IArmoryService _armoryService;
        private readonly IEventHub            _eventHub;
        private readonly ISerialPortService   _serialPortService;
        /// <summary>
        /// Starts false, so nothing is published until a synchronize completes or a refresh
        /// finishes. It is cleared while values are loaded from outside, so loading does not echo
        /// back as a device change.
        /// </summary>
        private          bool                 _shouldPublish;
        /// <summary>
        /// The _disposed guard makes a second call do nothing. Handlers and the hub subscription
        /// added in the constructor are removed only when disposing is true, and the base class is
        /// disposed on the first call either way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                DeviceStatusSettingViewModel.PropertyChanged -= DeviceStatusSettingViewModel_PropertyChanged;
                ZigbeeChannelDeviceSettingViewModel.PropertyChanged -= ZigbeeChannelDeviceSettingViewModel_PropertyChanged;
                _deviceSettingsCollection.Dispose();
                _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);
            }

            _disposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the event hub and armory service from Container and passes them to the full
        /// constructor.
        /// </summary>
        public ConfigurableHeroBlastDeviceViewModel(ISerialPortService serialPortService) :
            this(serialPortService, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>())
        {
        }

        private readonly DeviceSettingsCollection _deviceSettingsCollection = new DeviceSettingsCollection();

        public ConfigurableHeroBlastDeviceViewModel(ISerialPortService serialPortService, IEventHub eventHub,
            IArmoryService armoryService)
        {
            _eventHub = eventHub;
            _armoryService = armoryService;
            _serialPortService = serialPortService;
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurred);
            // Both commands can run only while no setting is Processing. RefreshCommand calls
            // Refresh with forceRefresh set to true.
            ResetCommand = new RelayCommand(ResetDevice, x => CanRefresh);
            RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);
            // Each Add returns the setting it was given, so the typed properties and the
            // collection hold the same instances.
            DeviceStatusSettingViewModel =
                _deviceSettingsCollection.Add(new DeviceStatusSettingViewModel(serialPortService));
            GunOutputModeSettingViewModel =
                _deviceSettingsCollection.Add(new GunOutputModeSettingViewModel(serialPortService));
            LocalIdDeviceSettingViewModel =
                _deviceSettingsCollection.Add(new LocalIdDeviceSettingViewModel(serialPortService));
            ZigbeeChannelDeviceSettingViewModel =
                _deviceSettingsCollection.Add(new ZigbeeChannelDeviceSettingViewModel(serialPortService));
            DeviceStatusSettingViewModel.PropertyChanged += DeviceStatusSettingViewModel_PropertyChanged;
            ZigbeeChannelDeviceSettingViewModel.PropertyChanged += ZigbeeChannelDeviceSettingViewModel_PropertyChanged;
        }

        public event EventHandler InitComplete;
        /// <summary>
        /// Maps group id to group name. It is filled from the armory service during a synchronize.
        /// </summary>
        public Dictionary<Guid, string> AvailableGroupNames
        {
            get => GetValue(c => AvailableGroupNames);
            set => SetValue(c => c.AvailableGroupNames, value);
        }
        public bool CanRefresh => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;
        /// <summary>
        /// Unassigning is never offered for this device type.
        /// </summary>
        public bool CanUnassign => false;
        public bool CanUpdate => !_deviceSettingsCollection.AreAnyDeviceSettingsProcessing;

        public string DeviceName
        {
            get => GetValue(c => DeviceName);
            set
            {
                // A null, empty or whitespace-only name is ignored, so the old name stays and no
                // change event is published.
                if (string.IsNullOrEmpty(value?.Trim()))
                    return;

                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public DeviceStatusSettingViewModel DeviceStatusSettingViewModel { get; }
        public override string DisplayName => DisplayResources.HeroBlast;
        public GunOutputModeSettingViewModel GunOutputModeSettingViewModel { get; }
        public Guid Id
        {
            get => GetValue(c => Id);
            set => SetValue(c => c.Id, value);
        }
        public LocalIdDeviceSettingViewModel LocalIdDeviceSettingViewModel { get; }

        /// <summary>
        /// Stays false until the status setting reports a mileage value.
        /// </summary>
        public bool DisplayMileage => Mileage.HasValue;

        public long? Mileage
        {
            get => GetValue(c => c.Mileage);
            // DisplayMileage is passed as the third argument because it is computed from Mileage.
            set => SetValue(c => c.Mileage, value, x => x.DisplayMileage);
        }

        public RelayCommand RefreshCommand
        {
            get => GetValue(c => RefreshCommand);
            set => SetValue(c => c.RefreshCommand, value);
        }
        public ICommand ResetCommand
        {
            get => GetValue(c => ResetCommand);
            set => SetValue(c => c.ResetCommand, value);
        }
        public KeyValuePair<Guid, string> SelectedGroupName
        {
            get => GetValue(c => c.SelectedGroupName);
            set
            {
                SetValue(c => c.SelectedGroupName, value);
                // Publishes on every set, subject to _shouldPublish inside the publish method.
                PublishArmoryDeviceChangedEvent();
            }
        }

        public string SerialNumber
        {
            get => GetValue(c => c.SerialNumber);
            set => SetValue(c => c.SerialNumber, value);
        }

        public ZigbeeChannelDeviceSettingViewModel ZigbeeChannelDeviceSettingViewModel { get; }

        /// <summary>
        /// With forceRefresh false, the call returns while any setting is still Processing. With
        /// forceRefresh true, a refresh starts regardless.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            if (!forceRefresh && !CanRefresh)
                return;

            RefreshDevice();
        }
        
        /// <summary>
        /// Each of the three property names is checked separately. A new ClientStatusResponse is
        /// cast to IUsbArmoryDevice and published together with the local id from GetLocalId.
        /// </summary>
        private void DeviceStatusSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName ==
                GetPropertyName<DeviceStatusSettingViewModel>(c => c.ClientStatusResponse))
            {
                var eventArgs = new ArmoryDeviceStatusRetrievedEventArgs(this,
                    (IUsbArmoryDevice) DeviceStatusSettingViewModel.ClientStatusResponse, GetLocalId());
                _eventHub.Publish(eventArgs);
            }

            if (e.PropertyName ==
                GetPropertyName<DeviceStatusSettingViewModel>(c => c.Mileage))
            {
                Mileage = DeviceStatusSettingViewModel.Mileage;
            }

            if (e.PropertyName == GetPropertyName<DeviceStatusSettingViewModel>(c => c.ZigbeeAddress))
            {
                SerialNumber = DeviceStatusSettingViewModel.ZigbeeAddress;
            }
        }

        /// <summary>
        /// A positive LocalId is used as it is. A LocalId of 0 or less asks the armory service for
        /// the next infrared local id of the current facility.
        /// </summary>
        private short GetLocalId()
        {
            return LocalIdDeviceSettingViewModel.LocalId > 0 ? LocalIdDeviceSettingViewModel.LocalId : _armoryService.GetNextInfraredLocalId(GetFacilityId());
        }

        /// <summary>
        /// Skips events whose sender equals this view model. Otherwise it matches against the
        /// event's devices by Id, infrared id and Zigbee address, and returns if nothing matches.
        /// </summary>
        private void OnArmorySynchronizeOccurred(ArmorySynchronizeOccurredEventArgs obj)
        {
            if (Equals(obj.Sender))
                return;

            var identity = new ArmoryDeviceIdentity(Id, DeviceStatusSettingViewModel.ShortRangeRadioFrequencyId, DeviceStatusSettingViewModel.ZigbeeAddress, null, null, null);

            var armoryDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);

            if (armoryDevice == null)
                return;

            // Publishing is turned off so that setting DeviceName, SelectedGroupName and
            // ZigbeeChannel below does not raise change events. It is turned back on before
            // InitComplete fires.
            _shouldPublish = false;

            // An Id this view model already has is kept. The matched device's Id is adopted only
            // when Id is empty.
            if (NullableHelper.IsEmpty(Id))
            {
                Id = armoryDevice.Id;
            }

            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId())
                .ToDictionary(x => x.Id,
                    x => x.Name);

            // Uses Id after the possible adoption above, so the lookup finds the matched device's
            // stored entity.
            var armoryDeviceEntity = _armoryService.GetArmoryDevice(Id, GetFacilityId());

            SelectedGroupName = new KeyValuePair<Guid, string>(armoryDeviceEntity.ArmoryDeviceGroupId, armoryDeviceEntity.ArmoryDeviceGroup.Name);

            DeviceName = armoryDevice.DeviceName;
            ZigbeeChannelDeviceSettingViewModel.ZigbeeChannel = armoryDevice.ZigbeeChannel;
            LocalIdDeviceSettingViewModel.LocalId = armoryDevice.SetLocalId;
            _shouldPublish = true;
            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Takes the current identity (Id, infrared id, Zigbee address) and the editable values
        /// (name, channel, group key) into one event.
        /// </summary>
        private void PublishArmoryDeviceChangedEvent()
        {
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

        private void RefreshDevice()
        {
            // Statuses are set to Processing before the work is queued, so CanRefresh turns false
            // at once and the commands are disabled.
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);
            ThreadPool.QueueUserWorkItem(RefreshDeviceThread);
        }

        /// <summary>
        /// Runs on a thread-pool thread. Settings end up Valid after a full request, or Invalid
        /// when a CombatDesktopException is thrown. Publishing is turned back on in every case,
        /// including the exception case.
        /// </summary>
        private void RefreshDeviceThread(object state)
        {
            try
            {
                _shouldPublish = false;
                _deviceSettingsCollection.Request();
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Valid);
            }
            catch (CombatDesktopException)
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Invalid);
            }
            finally
            {
                _shouldPublish = true;
            }
        }

        /// <summary>
        /// The command argument is not used. Like a refresh, it marks settings Processing before
        /// queueing.
        /// </summary>
        private void ResetDevice(object o)
        {
            _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Processing);
            ThreadPool.QueueUserWorkItem(ResetDeviceThread);
        }

        /// <summary>
        /// Erases the device settings over the serial port. If that succeeds, the settings are read
        /// back through the refresh path. If it fails, every setting is marked Invalid and nothing
        /// is read.
        /// </summary>
        private void ResetDeviceThread(object state)
        {
            var isSuccess = _serialPortService.SendServerEraseDeviceSettingCommand();

            if (isSuccess)
            {
                RefreshDeviceThread(state);
            }
            else
            {
                _deviceSettingsCollection.SetAllSettingStatuses(SettingStatus.Invalid);
            }
        }

        /// <summary>
        /// Reacts only to ZigbeeChannel changes, and only while _shouldPublish is true.
        /// </summary>
        private void ZigbeeChannelDeviceSettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName != GetPropertyName<ZigbeeChannelDeviceSettingViewModel>(c=>c.ZigbeeChannel)
                           || !_shouldPublish)
                return;
            
            PublishArmoryDeviceChangedEvent();
        }
    }
}
