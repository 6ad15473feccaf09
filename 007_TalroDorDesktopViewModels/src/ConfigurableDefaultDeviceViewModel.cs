/*
 * Backs the configuration page for device types that have no dedicated view model, exposing a
 * device's name, armory group and short-range radio identifier and keeping them in step with the
 * armory through an event hub. A refresh queues a server status command on a thread pool thread,
 * which fills in the identifier and moves CurrentSettingStatus from Busy to CheckMark or Error. An
 * armory synchronize event loads the stored id, group list, selected group and name. After that,
 * edits to the name or group are published as armory device change events, with the _shouldPublish
 * flag separating loaded values from user edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalroDor.Common.EventArguments;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableDefaultDeviceViewModel
        : IceSubPageViewModel<ConfigurableDefaultDeviceViewModel>, IConfigurableDeviceViewModel
    {
        private readonly IEventHub _eventHub;
        private readonly IArmoryService _armoryService;
        private readonly ISerialPortService _serialPortService;

        /// <summary>
        /// Gates PublishArmoryDeviceChangedEvent. It starts false, so nothing is published until a
        /// status refresh or an armory sync has finished, and the sync handler clears it while
        /// assigning loaded values so they are not sent back as changes.
        /// </summary>
        private bool _shouldPublish;

        /// <summary>
        /// Resolves the event hub and armory service from Container and chains to the constructor
        /// that takes them explicitly.
        /// </summary>
        public ConfigurableDefaultDeviceViewModel(ISerialPortService serialPortService, DeviceType deviceType)
            : this(serialPortService, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>(), deviceType)
        {

        }

        public ConfigurableDefaultDeviceViewModel(ISerialPortService serialPortService, IEventHub eventHub, IArmoryService armoryService, DeviceType deviceType)
        {
            _eventHub = eventHub;
            _armoryService = armoryService;
            _serialPortService = serialPortService;

            // Dispose removes this handler again.
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);

            DeviceType = deviceType;
            // The command always forces the refresh, but its CanExecute still blocks it while the
            // status is Busy.
            RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);
            ResetCommand = new RelayCommand(ResetDevice, x => CanRefresh);
            // Starting at CheckMark enables both commands before the first refresh.
            CurrentSettingStatus = SettingStatus.CheckMark;
        }

        public DeviceType DeviceType { get; set; }

        public override string DisplayName => DeviceName;

        /// <summary>
        /// Each assignment publishes an armory device change carrying the group key, once
        /// publishing is enabled.
        /// </summary>
        public KeyValuePair<Guid, string> SelectedGroupName
        {
            get => GetValue(c => c.SelectedGroupName);
            set
            {
                SetValue(c => c.SelectedGroupName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public Dictionary<Guid, string> AvailableGroupNames
        {
            get => GetValue(c => AvailableGroupNames);
            set => SetValue(c => c.AvailableGroupNames, value);
        }

        public SettingStatus CurrentSettingStatus
        {
            get => GetValue(c => CurrentSettingStatus);
            set
            {
                SetValue(c => c.CurrentSettingStatus, value);
                // Commands re-query CanRefresh, which is false while Busy, so Refresh and Reset
                // disable during a device call and re-enable when it ends.
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public string DeviceName
        {
            get => GetValue(c => DeviceName);
            set
            {
                // Null, empty or whitespace-only names are ignored: the old name stays and no
                // change event is published.
                if (string.IsNullOrEmpty(value?.Trim()))
                    return;
                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public Guid Id
        {
            get => GetValue(c => Id);
            set => SetValue(c => c.Id, value);
        }

        public string ShortRangeRadioFrequencyId
        {
            get => GetValue(c => ShortRangeRadioFrequencyId);
            // The extra expression names SerialNumber, which returns this property's value.
            set => SetValue(c => c.ShortRangeRadioFrequencyId, value, x => x.SerialNumber);
        }

        public bool CanRefresh => CurrentSettingStatus != SettingStatus.Busy;

        public bool DisplayMileage => false;
        public long? Mileage => null;

        public RelayCommand RefreshCommand
        {
            get => GetValue(c => c.RefreshCommand);
            set => SetValue(c => c.RefreshCommand, value);
        }

        public RelayCommand ResetCommand
        {
            get => GetValue(c => c.ResetCommand);
            set => SetValue(c => c.ResetCommand, value);
        }

        public string SerialNumber => ShortRangeRadioFrequencyId;
        public bool CanUnassign => false;
        /// <summary>
        /// Only the PursuitGrenade type reports that factory defaults can be reset.
        /// </summary>
        public bool CanResetFactoryDefaults => DeviceType == DeviceType.PursuitGrenade;

        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Ignores syncs that this instance raised itself.
            if (Equals(obj.Sender))
                return;
            
            // Matches by this instance's id and radio identifier; if nothing matches, the event is
            // ignored and the publishing flag is left as it was.
            var identifier = new ArmoryDeviceIdentity(Id, ShortRangeRadioFrequencyId );
            var armoryDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(identifier.IsMatch);
            if (armoryDevice == null)
                return;
            
            _shouldPublish = false;
            // A device with no id yet adopts the armory's id, which the group lookup below needs.
            if (NullableHelper.IsEmpty(Id))
            {
                Id = armoryDevice.Id;
            }

            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);
            var armoryDeviceGroup = _armoryService.GetArmoryDevice(Id, GetFacilityId());
            SelectedGroupName = new KeyValuePair<Guid, string>(armoryDeviceGroup.ArmoryDeviceGroupId,
                armoryDeviceGroup.ArmoryDeviceGroup.Name);
            DeviceName = armoryDevice.DeviceName;

            _shouldPublish = true;

            // Raised only after a matching device has been loaded.
            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler InitComplete;

        /// <summary>
        /// Without forceRefresh, the call is skipped while a device call is in progress.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            if (!forceRefresh && !CanRefresh)
            {
                return;
            }

            RefreshDevice();
        }

        public bool CanUpdate => CanRefresh;

        #region Device Interactions

        /// <summary>
        /// The event always carries the current Id, radio identifier, name and group key together,
        /// even when only one of them changed.
        /// </summary>
        private void PublishArmoryDeviceChangedEvent()
        {
            if (!_shouldPublish)
                return;

            ArmoryDeviceChangedEventArgs args = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(Id)
                .SetInfraredAddress(ShortRangeRadioFrequencyId)
                .SetName(DeviceName)
                .SetArmoryDeviceGroup(SelectedGroupName.Key)
                .Build();

            _eventHub.Publish(args);
        }

        private void RefreshDevice()
        {
            // Busy is set on the caller's thread before the work is queued, so the commands
            // disable at once.
            CurrentSettingStatus = SettingStatus.Busy;
            ThreadPool.QueueUserWorkItem(x => SendServerStatusCommand());
        }

        private void SendServerStatusCommand()
        {
            // Runs on a thread pool thread. A null result leaves the identifier unchanged and sets
            // the status to Error.
            var result = _serialPortService.SendServerStatusCommand();
            if (result != null)
            {
                ShortRangeRadioFrequencyId = result.ShortRangeRadioFrequencyId;
                var args = new ArmoryDeviceStatusRetrievedEventArgs(this, result);
                _eventHub.Publish(args);
            }

            CurrentSettingStatus = result != null ? SettingStatus.CheckMark : SettingStatus.Error;

            // Enables change publishing whether or not the status call succeeded.
            _shouldPublish = true;
        }

        private void ResetDevice(object obj)
        {
            ThreadPool.QueueUserWorkItem(ResetThread);
        }

        /// <summary>
        /// Erase runs first, and the finally block makes the reset and the follow-up refresh run
        /// even when the erase throws.
        /// </summary>
        private void ResetThread(object state)
        {
            try
            {
                _serialPortService.SendServerEraseDeviceSettingCommand();
            }
            finally
            {
                _serialPortService.SendServerReset(SoftwareState.Unspecified);
                RefreshDevice();
            }
        }
        
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Locking and checking Disposed stop repeated calls from unsubscribing twice; the
            // handler is removed only when disposing is true.
            lock (this)
            {
                if(Disposed) return;
                
                if (disposing)
                {
                    _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
                }
                base.Dispose(disposing);
            }
        }
    }
}
