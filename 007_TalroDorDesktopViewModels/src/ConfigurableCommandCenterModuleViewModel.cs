/*
 * Shows and edits one command center module (CCM) reached through a serial port's Zigbee bridge.
 * Refresh reads the module's Zigbee version, address and channel on a thread-pool thread via
 * ZigbeeBridgeModeService. Armory synchronize events from other senders fill in the Id, group
 * list, name and channel. Edits to name, group or channel publish an ArmoryDeviceChangedEventArgs.
 * A channel edit is also written to the module in the background. The _shouldPublish flag is
 * cleared while device or armory data is being applied, so those property sets do not publish
 * changes or write the channel back. CurrentSettingStatus gates the refresh command. After every
 * bridge-mode operation the hail message factory is restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using TalroDor.Data;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages;
using PelbeNo.IO.Ports.Zigbee.Hail;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableCommandCenterModuleViewModel : IceSubPageViewModel<ConfigurableCommandCenterModuleViewModel>, IConfigurableDeviceViewModel, IDisposable
    {
        #region Fields 

        /// <summary>
        /// Raised after armory synchronize data has been applied to this instance.
        /// </summary>
        public event EventHandler InitComplete;
        private readonly IEventHub _eventHub;
        private readonly ISerialPortService _serialPortService;
        private readonly IArmoryService _armoryService;
        /// <summary>
        /// Starts false, so nothing is published until a synchronize or refresh finishes. It is set
        /// back to true at the end of each of those paths, including the refresh error path.
        /// </summary>
        private bool _shouldPublish;
        private readonly string _portName;

        #endregion Fields

        #region Constructors

        public ConfigurableCommandCenterModuleViewModel(ISerialPortService serialPortService, string address) : this(serialPortService, address, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>())
        {
        }

        public ConfigurableCommandCenterModuleViewModel(ISerialPortService serialPortService, string address, IEventHub eventHub, IArmoryService armoryService)
        {
            _eventHub = eventHub;
            _armoryService = armoryService;

            _serialPortService = serialPortService;
            _portName = serialPortService.FentetroCommunicator.ComPort;

            ZigbeeAddress = address;
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);

            CurrentSettingStatus = SettingStatus.Saved;

            // The command passes forceRefresh true, so it relies on the CanRefresh predicate
            // rather than the check inside Refresh.
            RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);
        }

        #endregion Constructors 

        #region Properties

        public bool CanUpdate
        {
            get
            {
                // Support is asked for through the hub; a subscriber may set IsSupportEnabled on
                // the args before Publish returns. Updating also needs no operation in Processing.
                var args = new SupportEnabledRequestEventArgs(this);
                _eventHub.Publish(args);
                return args.IsSupportEnabled && CanRefresh;
            }
        }

        public override string DisplayName => "CCM";

        public SettingStatus CurrentSettingStatus
        {
            get { return GetValue(c => CurrentSettingStatus); }
            set
            {
                // CanRefresh is derived from this status, so its change notice is raised too.
                // FireCanExecuteChanged lets RefreshCommand enable or disable itself.
                SetValue(c => CurrentSettingStatus, value, x => x.CanRefresh);
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public string DeviceName
        {
            get { return GetValue(c => DeviceName); }
            set
            {
                // A null, empty or whitespace-only name is ignored, and the previous name is kept.
                if (string.IsNullOrEmpty(value?.Trim())) return;

                SetValue(c => DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }
        
        public KeyValuePair<Guid, string> SelectedGroupName
        {
            get { return GetValue(c => SelectedGroupName); }
            set
            {
                SetValue(c => SelectedGroupName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public Dictionary<Guid, string> AvailableGroupNames
        {
            get { return GetValue(c => AvailableGroupNames); }
            set { SetValue(c => AvailableGroupNames, value); }
        }

        public Guid Id
        {
            get { return GetValue(c => Id); }
            set { SetValue(c => Id, value); }
        }

        public string SelectedZigbeeChannel
        {
            get { return GetValue(c => SelectedZigbeeChannel); }
            set
            {
                SetValue(c => SelectedZigbeeChannel, value);
                // Setting the channel also tries to write it to the module. That is skipped while
                // an operation is Processing or while _shouldPublish is false.
                SaveAndWriteZigbeeChannel();
            }
        }

        public string ZigbeeAddress
        {
            get { return GetValue(c => ZigbeeAddress); }
            // SerialNumber mirrors ZigbeeAddress, so both raise change notices together.
            set { SetValue(c => ZigbeeAddress, value, x => x.SerialNumber); }
        }

        public Version ZigbeeVersion
        {
            get { return GetValue(c => ZigbeeVersion); }
            set { SetValue(c => ZigbeeVersion, value); }
        }

        #region IArmoryDevice
        public bool CanRefresh => CurrentSettingStatus != SettingStatus.Processing;

        public bool CanUnassign => false;

        public bool DisplayMileage => false;

        public long? Mileage => default;

        #endregion IArmoryDevice 

        #region Commands
        public RelayCommand RefreshCommand
        {
            get { return GetValue(c => RefreshCommand); }
            set { SetValue(c => RefreshCommand, value); }
        }
        #endregion Commands        

        public string SerialNumber => ZigbeeAddress;
        #endregion Properties

        #region Methods

        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            // Without forceRefresh, a refresh only starts when no operation is Processing.
            if (forceRefresh || this.CanRefresh)
            {
                RetrieveAllZigbeeInformation();
            }
        }

        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Events sent by this instance are ignored, so its own published changes are not
            // applied back to it.
            if (Equals(obj.Sender))
                return;

            var id = new ArmoryDeviceIdentity(Id, zigbeeAddress: ZigbeeAddress);
            // Picks the first device from the event that matches this module by Id or Zigbee
            // address. If none matches, nothing changes.
            var device = obj.DevicesToAddOrUpdate.FirstOrDefault(id.IsMatch);

            if (device == null)
                return;
  
            _shouldPublish = false;
            // An Id already assigned is kept; the device's Id is only taken while the local Id is
            // empty.
            if (NullableHelper.IsEmpty(Id))
            {
                Id = device.Id;
            }

            // The group list is reloaded before the group is selected, so the selected pair is
            // taken from the current groups.
            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id,
                x => x.Name);

            ArmoryDevice armoryDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());

            SelectedGroupName =
                new KeyValuePair<Guid, string>(armoryDevice.ArmoryDeviceGroupId, armoryDevice.ArmoryDeviceGroup.Name);
            DeviceName = device.DeviceName;
            // Setting the channel here does not write to the module, because _shouldPublish is
            // still false.
            SelectedZigbeeChannel = device.ZigbeeChannel;
            _shouldPublish = true;
            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        private void PublishArmoryDeviceChangedEvent()
        {
            if (!_shouldPublish)
                return;
            
            var args = new ArmoryDeviceChangedEventArgs.Builder(this).SetId(Id)
                .SetName(DeviceName).SetZigbeeChannel(SelectedZigbeeChannel)
                .SetArmoryDeviceGroup(SelectedGroupName.Key).Build();
            _eventHub.Publish(args);
        }

        private void RetrieveAllZigbeeInformation()
        {
            // Runs on a thread-pool thread, so property changes are raised off the calling thread.
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    CurrentSettingStatus = SettingStatus.Processing;
                    _shouldPublish = false;
                    var zigbeeModeService = new ZigbeeBridgeModeService(_serialPortService.FentetroCommunicator); 

                    var configuration = zigbeeModeService.RetrieveAllZigbeeInformation();
                    // A null configuration returns before any property is updated. The finally
                    // block still restores the message factory.
                    if (configuration == null) return;
                    
                    ZigbeeVersion = configuration.Version;
                    ZigbeeAddress = configuration.Address; 
                    // The reported channel is matched to the first entry in
                    // ZigbeeConfiguration.Channels that contains it. If no entry matches, the
                    // selection becomes null.
                    if (configuration.Channel != null)
                        SelectedZigbeeChannel = ZigbeeConfiguration.Channels.FirstOrDefault(z =>
                            z.Contains(configuration.Channel));

                    // The status is set to Saved before publishing is re-enabled and one change
                    // event is sent with the refreshed values.
                    CurrentSettingStatus = SettingStatus.Saved;
                    _shouldPublish = true;
                    PublishArmoryDeviceChangedEvent();
                }
                catch (CombatDesktopException)
                {
                    CurrentSettingStatus = SettingStatus.Error;
                    _shouldPublish = true;
                }
                finally
                {
                    RestoreMessageFactoryForZigbeeCommunication();                    
                }
            });
        }

        private void SaveAndWriteZigbeeChannel()
        {
            if (CurrentSettingStatus == SettingStatus.Processing || !_shouldPublish)
                return;

            // An empty channel is marked Error without contacting the module.
            if (string.IsNullOrEmpty(SelectedZigbeeChannel))
            {
                CurrentSettingStatus = SettingStatus.Error;
                return;
            }

            ThreadPool.QueueUserWorkItem(s =>
            {
                try
                {
                    CurrentSettingStatus = SettingStatus.Processing;
                    var zigbeeModeService = new ZigbeeBridgeModeService(_serialPortService.FentetroCommunicator);

                    // Only a non-null response with Success counts as saved. Anything else, or a
                    // CombatDesktopException, leaves the status at Error.
                    ClientCcmZigbeeChannel response = zigbeeModeService.AssignZigbeeChannel(SelectedZigbeeChannel);
                    if (response != null && response.Success)
                    {
                        CurrentSettingStatus = SettingStatus.Saved;
                        PublishArmoryDeviceChangedEvent();
                    }
                    else
                    {
                        CurrentSettingStatus = SettingStatus.Error;
                    }

                    PublishArmoryDeviceChangedEvent();
                }
                catch (CombatDesktopException)
                {
                    CurrentSettingStatus = SettingStatus.Error;
                }
                finally
                {
                    RestoreMessageFactoryForZigbeeCommunication();
                }
            });
        }

        /// <summary>
        /// Each bridge-mode operation ends here in a finally block, so the communicator gets a new
        /// ZigbeeHailMessageFactory after success, failure or an early return.
        /// </summary>
        private void RestoreMessageFactoryForZigbeeCommunication()
        {
            _serialPortService.FentetroCommunicator.ChangeMessageFactory(new ZigbeeHailMessageFactory());
        }

        protected override void Dispose(bool disposing)
        {
            // The lock and the base Disposed flag make concurrent or repeated disposal unsubscribe
            // and call the base only once.
            lock (this)
            {
                if (Disposed)
                    return;

                if (disposing)
                {
                    _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
                }

                base.Dispose(disposing);
            }
        }

        #endregion Methods
    }
}
