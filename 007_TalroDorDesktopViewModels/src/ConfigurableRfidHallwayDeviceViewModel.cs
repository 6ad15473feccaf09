/*
 * A view model for configuring one RFID hallway reader, found by MAC address among RfidMonitor's
 * communicators, and for connecting or disconnecting it. It loads its settings when an armory
 * synchronize event matches an identity built from its Id and MAC address. Mode and antenna power
 * edits go straight to the communicator, and most property edits republish the device state as an
 * ArmoryDeviceChangedEventArgs. The _shouldPublish flag is cleared while a sync is applied and set
 * again after loading or connecting, so loaded values are not echoed back as changes. Connecting
 * runs on the thread pool, and every outcome is reported through the notification service.
 */
using TalroDor.Common;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.Services;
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
using PelbeNo.IO.Ports.RFID;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableRfidHallwayDeviceViewModel : IceSubPageViewModel<ConfigurableRfidHallwayDeviceViewModel>, IConfigurableDeviceViewModel
    {
        #region Fields

        private readonly IEventHub _eventHub;
        private readonly IArmoryService _armoryService;
        private readonly IRfidCommunicator _rfidCommunicator;
        /// <summary>
        /// Gates PublishArmoryDeviceChangedEvent. It starts false, so no change event goes out
        /// until a sync has been applied and Connect has run or the device was reported disabled.
        /// </summary>
        private bool _shouldPublish;
        private readonly INotificationService _notificationService;

        #endregion

        #region Properties

        public override string DisplayName => DisplayResources.Rfid;

        public SettingStatus CurrentSettingStatus
        {
            get => GetValue(c => CurrentSettingStatus);
            set
            {
                // Status changes alter CanRefresh and, through it, CanConnect, so command
                // availability is re-queried after each assignment.
                SetValue(c => c.CurrentSettingStatus, value, c => c.CanRefresh);
                RelayCommand.FireCanExecuteChanged();
            }
        }

        /// <summary>
        /// Builds a new two-element array on every read; RfidMode.None is not offered, though
        /// Connect can still meet it on a stored record.
        /// </summary>
        public EnumDisplay<RfidMode>[] AvailableRfidModes => new[]
        {
            new EnumDisplay<RfidMode>(RfidMode.ReadersMode),
            new EnumDisplay<RfidMode>(RfidMode.PlayersMode)
        };

        public Dictionary<Guid, string> AvailableGroupNames { get => GetValue(c => AvailableGroupNames); set => SetValue(c => c.AvailableGroupNames, value); }

        public RfidMode SelectedRfidMode
        {
            get => GetValue(c => c.SelectedRfidMode);
            set
            {
                SetValue(c => c.SelectedRfidMode, value);
                // The communicator gets the new mode even while a sync is being applied, because
                // only publishing is suppressed then.
                _rfidCommunicator.SetMode(value);

                PublishArmoryDeviceChangedEvent();
            }
        }

        public KeyValuePair<Guid, string> SelectedGroupName
        {
            get => GetValue(c => c.SelectedGroupName);
            set
            {
                SetValue(c => c.SelectedGroupName, value);

                PublishArmoryDeviceChangedEvent();
            }
        }

        public ICommand ConnectCommand { get => GetValue(c => c.ConnectCommand); set => SetValue(c => c.ConnectCommand, value); }

        public bool CanRefresh => CurrentSettingStatus != SettingStatus.Loading;
        /// <summary>
        /// Id is set only from a matching sync event, so connecting is impossible before one
        /// arrives.
        /// </summary>
        public bool CanConnect => CanRefresh && !Connected && Id != Guid.Empty;

        public string DeviceName { get => GetValue(c => DeviceName); 
            set
            {
                // A null, empty or whitespace-only name is ignored: the previous name stays and
                // nothing is published.
                if (string.IsNullOrEmpty(value?.Trim())) return;
                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public bool DisplayMileage => false;
        public long? Mileage => null;

        public RelayCommand RefreshCommand { get => GetValue(c => RefreshCommand); set => SetValue(c => RefreshCommand, value); }

        public string SerialNumber => MacAddress;

        public Guid Id { get => GetValue(c => Id); set => SetValue(c => Id, value); }

        public RelayCommand TestReaderCommand { get => GetValue(c => TestReaderCommand); set => SetValue(c => TestReaderCommand, value); }
        public RelayCommand ForceConnectionCloseCommand { get => GetValue(c => ForceConnectionCloseCommand); set => SetValue(c => ForceConnectionCloseCommand, value); }

        public double AntennaPower { get => GetValue(c => AntennaPower);
            set
            {
                // Clamps to the 10 to 30 range, so 35 is stored as 30 and 4 as 10. The
                // communicator receives the clamped value read back from the property.
                SetValue(c => AntennaPower, Math.Max(10, Math.Min(30, value)));
                _rfidCommunicator.SetAntennaPower(AntennaPower);

                PublishArmoryDeviceChangedEvent();
            }
        }

        public bool Connected { get => GetValue(c => Connected);
            set
            {
                // CanUnassign and CanConnect both derive from Connected, so their change
                // notifications are raised with it.
                SetValue(c => Connected, value, x => x.CanUnassign, x => x.CanConnect);

                PublishArmoryDeviceChangedEvent();
            }
        }

        public bool CanUnassign => Connected;

        public string MacAddress { get => GetValue(c => c.MacAddress); set => SetValue(c => c.MacAddress, value, x => x.SerialNumber); }

        public bool DisplayLostConnectionMessage { get => GetValue(c => c.DisplayLostConnectionMessage); set => SetValue(c => c.DisplayLostConnectionMessage, value); }

        #endregion

        #region Constructors

        public ConfigurableRfidHallwayDeviceViewModel(string macAddress)
            : this(macAddress,
                Container.GetObject<IArmoryService>(),
                Container.GetObject<IEventHub>(),
                Container.GetObject<INotificationService>())
        {
        }

        public ConfigurableRfidHallwayDeviceViewModel(string macAddress, IArmoryService armoryService, IEventHub eventHub, INotificationService notificationService)
        {
            MacAddress = macAddress;
            // First throws InvalidOperationException when no communicator has this MAC address, so
            // construction fails for an unknown reader.
            _rfidCommunicator = RfidMonitor.Instance.RfidCommunicators.First(x => x.MacAddress == MacAddress);

            _armoryService = armoryService;
            _eventHub = eventHub;
            _notificationService = notificationService;

            // Matched by the Unsubscribe call in Dispose.
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);

            CurrentSettingStatus = SettingStatus.Ready;

            // Passes forceRefresh true, but the command's can-execute still requires CanRefresh.
            RefreshCommand = new RelayCommand(x => Refresh(true, false), x => CanRefresh);
            ConnectCommand = new RelayCommand(x => Connect(), x => CanConnect);
        }

        #endregion

        #region Methods

        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            // When forceRefresh is true, the refresh runs even while a load is in progress.
            if (!forceRefresh && !CanRefresh) return;

            RefreshDevice();
        }

        public event EventHandler InitComplete;

        public bool CanUpdate => CanRefresh;

        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Ignores sync events that this instance published itself.
            if (Equals(obj.Sender)) return;

            // Only Id and MAC address are filled in; before the first sync, Id is still empty.
            var matchIdentity = new ArmoryDeviceIdentity(Id, null, null, MacAddress, null, null);

            var armoryDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(matchIdentity.IsMatch);

            if (armoryDevice == null) return;

            // Every setter below would otherwise publish a change event for values that only came
            // from storage.
            _shouldPublish = false;

            if (Id.IsEmpty())
            {
                // The Id is adopted on the first match only; later syncs keep the Id already held.
                Id = armoryDevice.Id;
            }

            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);

            var device = _armoryService.GetArmoryDevice(Id, GetFacilityId());

            SelectedGroupName = new KeyValuePair<Guid, string>(device.ArmoryDeviceGroupId, device.ArmoryDeviceGroup.Name);

            DeviceName = device.DeviceName;
            SelectedRfidMode = device.RfidMode;
            AntennaPower = device.AntennaPower;

            // Enabled devices are connected, and Connect sets the flag again on its worker thread;
            // disabled devices just re-enable publishing here.
            if (armoryDevice.IsEnabled) Connect(); else _shouldPublish = true;

            // Raised once Connect has only been queued, so a connection attempt may still be
            // running.
            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        private void PublishArmoryDeviceChangedEvent()
        {
            if (!_shouldPublish) return;

            // Snapshots the current values; Connected is reported as IsEnabled and only the
            // group's key is sent.
            var args = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(Id)
                .SetName(DeviceName)
                .SetIsEnabled(Connected)
                .SetAntennaPower(AntennaPower)
                .SetRfidMode(SelectedRfidMode)
                .SetArmoryDeviceGroup(SelectedGroupName.Key)
                .Build();

            _eventHub.Publish(args);
        }

        private void RefreshDevice()
        {
            CurrentSettingStatus = SettingStatus.Loading;

            // Only a connected reader is probed; a disconnected one goes straight back to Ready. A
            // failed probe clears Connected (which publishes), shows the lost-connection message
            // and leaves status at Error.
            if (Connected && !_rfidCommunicator.Refresh())
            {
                DisplayLostConnectionMessage = true;
                Connected = false;
                CurrentSettingStatus = SettingStatus.Error;

                NotifyConnectionLost();
            }
            else
            {
                CurrentSettingStatus = SettingStatus.Ready;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The lock and the Disposed check make a second Dispose call return without doing
            // anything.
            lock (this)
            {

                if (Disposed) return;


                if (disposing)
                {
                    _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
                }

                base.Dispose(disposing);
            }
        }

        #endregion

        #region Device Actions

        void Connect()
        {
            if (!CanConnect) return;
            // CanConnect is checked on the caller's thread, but Loading is set only once the work
            // item runs.
            ThreadPool.QueueUserWorkItem(
                x =>
                {
                    CurrentSettingStatus = SettingStatus.Loading;

                    var connected = _rfidCommunicator.OpenPort();
                    Connected = connected;

                    CurrentSettingStatus = connected ? SettingStatus.Ready : SettingStatus.Error;
                    DisplayLostConnectionMessage = !connected;

                    // Enabled after Connected is assigned, so on the first connect that assignment
                    // does not publish, while the mode default below does.
                    _shouldPublish = true;

                    // A stored record with no mode falls back to ReadersMode, which also
                    // configures the communicator and publishes.
                    if (SelectedRfidMode == RfidMode.None) SelectedRfidMode = RfidMode.ReadersMode;

                    if (Connected)
                    {
                        NotifyConnectionSuccess();
                    }
                    else
                    {
                        NotifyConnectionError();
                    }
                }
            );
        }

        /// <summary>
        /// Runs synchronously on the caller's thread, unlike Connect, and clears the
        /// lost-connection message because the close was requested.
        /// </summary>
        public void Disconnect()
        {
            CurrentSettingStatus = SettingStatus.Loading;

            _rfidCommunicator.ClosePort();
            Connected = false;

            DisplayLostConnectionMessage = false;

            CurrentSettingStatus = SettingStatus.Ready;

            NotifyConnectionDisconnected();
        }

        #endregion

        #region Notifications

        private void NotifyConnectionSuccess()
        {
            // Repeats the status Connect has already set; the message names the device and its
            // type.
            CurrentSettingStatus = SettingStatus.Ready;

            _notificationService
                .Success(DisplayResources.DeviceConnectedFormat.FormatWith(DeviceName, DeviceType.RfidHallwayReader.ToName()));
        }

        private void NotifyConnectionError()
        {
            // Connect has already set Error; this repeats it before reporting the failure.
            CurrentSettingStatus = SettingStatus.Error;

            _notificationService
                .Error(DisplayResources.DeviceConnectionFailedFormat.FormatWith(DeviceName, DeviceType.RfidHallwayReader.ToName()));
        }

        private void NotifyConnectionDisconnected()
        {
            // Disconnect reports through Success, because closing the port on request is not an
            // error.
            _notificationService
                .Success(DisplayResources.DeviceDisconnectedFormat.FormatWith(DeviceName, DeviceType.RfidHallwayReader.ToName()));
        }

        private void NotifyConnectionLost()
        {
            // Called only from RefreshDevice when a probe of a connected reader fails.
            _notificationService
                .Error(DisplayResources.DeviceConnectionLostFormat.FormatWith(DeviceName, DeviceType.RfidHallwayReader.ToName()));
        }

        #endregion
    }
}
