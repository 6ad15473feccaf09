/*
 * Manages one command center module reached over Ethernet: it connects to the module, reads its
 * Zigbee settings, writes channel changes to it and reports its state on the event hub. Armory
 * synchronize events fill in the name, group and channel, and may start a connection. Connect and
 * Refresh queue a worker that opens the TCP communicator when needed, polls the module for its
 * configuration with retries, and publishes the result. Name, group and channel edits are echoed
 * as armory change events only while `_shouldPublish` is set. Each worker ends by putting a fresh
 * Zigbee hail message factory back on the shared communicator.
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
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Helpers;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableEthernetCommandCenterModuleViewModel : IceSubPageViewModel<ConfigurableEthernetCommandCenterModuleViewModel>, IConfigurableDeviceViewModel
    {
        #region Parameters

        private readonly IEventHub _eventHub;
        private readonly ISerialPortService _serialPortService;
        private readonly IArmoryService _armoryService;
        private readonly ITcpCommunicator _tcpCommunicator;
        private readonly INotificationService _notificationService;
        private readonly IFentetroCommunicatorCollectionService _fentetroCommunicatorCollectionService;
        /// <summary>
        /// Gates both PublishArmoryDeviceChangedEvent and SaveAndWriteZigbeeChannel. It starts
        /// false and is cleared while synchronize data is copied in, so those assignments are
        /// neither echoed back nor written to the module. It becomes true after a successful
        /// retrieval, or when a synchronize ends without auto-connecting.
        /// </summary>
        private bool _shouldPublish;
        /// <summary>
        /// Set when the hub reports this module's TCP link lost, so the next retrieval reopens the
        /// port. It is cleared after a successful retrieval, on Disconnect and on Dispose.
        /// </summary>
        private bool _lostConnection;
        private int _retries = 0;
        private int _maxRetries = 5;
        /// <summary>
        /// Pause used after opening the port and between configuration retries.
        /// </summary>
        private int _retrySleepMs = 1000;

        #endregion

        #region Constructors

        /// <summary>
        /// Takes the event hub, armory, notification and communicator collection services from the
        /// container and passes them to the full constructor.
        /// </summary>
        public ConfigurableEthernetCommandCenterModuleViewModel(ISerialPortService serialPortService, string address)
            : this(serialPortService, address, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>(), Container.GetObject<INotificationService>(), Container.GetObject<IFentetroCommunicatorCollectionService>())
        {
        }

        public ConfigurableEthernetCommandCenterModuleViewModel(ISerialPortService serialPortService, string address,
            IEventHub eventHub, IArmoryService armoryService, INotificationService notificationService, IFentetroCommunicatorCollectionService fentetroCommunicatorCollectionService)
        {
            _eventHub = eventHub;
            _armoryService = armoryService;
            _notificationService = notificationService;
            _serialPortService = serialPortService;
            // The serial port service's communicator must be an ITcpCommunicator, or this cast
            // throws InvalidCastException.
            _tcpCommunicator = (ITcpCommunicator)serialPortService.FentetroCommunicator;
            _fentetroCommunicatorCollectionService = fentetroCommunicatorCollectionService;
            ZigbeeAddress = address;

            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);

            // Starts at Success so CanRefresh, and with it CanConnect, can be true before any
            // device work.
            CurrentSettingStatus = SettingStatus.Success;

            // The refresh command forces a retrieval, but Refresh still does nothing unless the
            // module is connected.
            RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);
            ConnectCommand = new RelayCommand(x => Connect(), x => CanConnect);
            EventHub.Subscribe<DeviceConnectionLostEventArgs>(OnDeviceConnectionLost);
        }

        #endregion

        #region ISwarm Module Members

        public event EventHandler InitComplete;
        public bool CanUpdate => CanRefresh;
        public override string DisplayName => "CCM";
        public SettingStatus CurrentSettingStatus
        {
            get => GetValue(c => CurrentSettingStatus);
            set
            {
                // Also raises change for CanRefresh, and FireCanExecuteChanged makes bound
                // commands re-query, so buttons disable while the status is Processing.
                SetValue(c => c.CurrentSettingStatus, value, x => x.CanRefresh);
                RelayCommand.FireCanExecuteChanged();
            }
        }

        #endregion

        #region Public Properties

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
            get => GetValue(c => c.AvailableGroupNames);
            set => SetValue(c => c.AvailableGroupNames, value);
        }

        public Guid Id
        {
            get => GetValue(c => Id);
            // Notifies CanConnect because an empty Guid blocks connecting.
            set => SetValue(c => c.Id, value, c => CanConnect);
        }

        public string SelectedZigbeeChannel
        {
            get => GetValue(c => c.SelectedZigbeeChannel);
            set
            {
                SetValue(c => c.SelectedZigbeeChannel, value);
                // Every assignment tries to write the channel to the module.
                // SaveAndWriteZigbeeChannel returns early while a retrieval is Processing or
                // publishing is off, so values set from synchronize data or read back from the
                // module are not written again.
                SaveAndWriteZigbeeChannel();
            }
        }

        public string ZigbeeAddress
        {
            get => GetValue(c => ZigbeeAddress);
            // Also notifies SerialNumber, which simply returns this address.
            set => SetValue(c => c.ZigbeeAddress, value, x => x.SerialNumber);
        }

        public Version ZigbeeVersion
        {
            get => GetValue(c => c.ZigbeeVersion);
            set => SetValue(c => c.ZigbeeVersion, value);
        }

        public ICommand ConnectCommand
        {
            get => GetValue(c => c.ConnectCommand);
            set => SetValue(c => c.ConnectCommand, value);
        }

        public bool CanRefresh => CurrentSettingStatus != SettingStatus.Processing;

        /// <summary>
        /// Example: status Success, not connected, non-empty Id gives true. Any one of Processing,
        /// Connected or an empty Id gives false.
        /// </summary>
        public bool CanConnect => CanRefresh && !Connected && Id != Guid.Empty;

        public bool DisplayMileage => false;
        public long? Mileage => null;

        #endregion

        #region IConfigurableVibrationViewModel

        public RelayCommand RefreshCommand { get => GetValue(c => RefreshCommand); set => SetValue(c => c.RefreshCommand, value); }
        public string SerialNumber => ZigbeeAddress;
        public bool Connected
        {
            get => GetValue(c => c.Connected);
            set => SetValue(c => c.Connected, value, x => x.CanUnassign, x => x.CanConnect);
        }

        public bool CanUnassign => Connected;

        /// <summary>
        /// Only used by Connected via ICE export, since those devices import based on mac addr (include these so all exports are same)
        /// </summary>
        public bool AutoConnectionEnabled { get; set; }

        /// <summary>
        /// With forceRefresh true the Processing check is bypassed. Passing false for isConnecting
        /// means the port is reopened only if the connection was marked lost.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            if (Connected && (forceRefresh || CanRefresh))
            {
                RetrieveAllZigbeeInformation(false);
            }
        }

        #endregion

        #region Event Subscribers

        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Skips synchronize events this instance sent itself.
            if (Equals(obj.Sender)) return;

            // The identity pairs the current Id with the communicator's MAC address, so a device
            // that has no Id yet can still be matched by MAC address.
            var identity = new ArmoryDeviceIdentity(Id, macAddress : _tcpCommunicator.MacAddress);
            var matchingDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);

            if (matchingDevice == null) return;

            // Publishing is off while the properties below are filled from stored data, so none of
            // these setters sends an event or writes to the module.
            _shouldPublish = false;

            // A stored Id is adopted only when none is assigned yet. The configuration lookup that
            // follows uses that Id.
            if (NullableHelper.IsEmpty(Id))
            {
                Id = matchingDevice.Id;
            }

            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId()).ToDictionary(x => x.Id, x => x.Name);

            var config = _armoryService.GetArmoryDevice(Id, GetFacilityId());

            SelectedGroupName = new KeyValuePair<Guid, string>(config.ArmoryDeviceGroupId, config.ArmoryDeviceGroup.Name);
            DeviceName = matchingDevice.DeviceName;
            SelectedZigbeeChannel = matchingDevice.ZigbeeChannel;
            AutoConnectionEnabled = matchingDevice.IsEnabled;

            // When auto-connecting, publishing stays off until the queued retrieval succeeds and
            // turns it on. If Connect returns early or the retrieval fails, it stays off.
            if (AutoConnectionEnabled)
                Connect();

            else
                _shouldPublish = true;

            // Raised after either branch. Connect only queues work, so listeners may see this
            // before the connection finishes.
            InitComplete?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Private Methods

        private void PublishArmoryDeviceChangedEvent()
        {
            if (!_shouldPublish)
                return;

            // The event carries the current Connected state as its enabled flag.
            var builder = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(Id)
                .SetName(DeviceName)
                .SetZigbeeChannel(SelectedZigbeeChannel)
                .SetArmoryDeviceGroup(SelectedGroupName.Key)
                .SetMacAddress(_tcpCommunicator.MacAddress)
                .SetIsEnabled(Connected);

            var args = builder.Build();
            _eventHub.Publish(args);
        }

        private void Connect()
        {
            // Ignores the request while Processing, while already connected, or while no Id is
            // set.
            if (!CanConnect)
                return;

            RetrieveAllZigbeeInformation(true);
        }

        /// <summary>
        /// Sends the address reset first, while the port is still open, and clears auto-connect
        /// before closing.
        /// </summary>
        public void Disconnect()
        {
            RevertMyAddress();
            AutoConnectionEnabled = false;

            // close port and remove from manager
            if (!_tcpCommunicator.Close()) return;

            // clear out the communicator object
            Connected = false;
            _lostConnection = false;
            PublishArmoryDeviceChangedEvent();
            _fentetroCommunicatorCollectionService.Remove(_tcpCommunicator);
        }

        private void RevertMyAddress()
        {
            var service = new ZigbeeBridgeModeService(_serialPortService.FentetroCommunicator);
            service.AssignZigbeeMyAddress((short) 32767);
        }

        private void RetrieveAllZigbeeInformation(bool isConnecting)
        {
            // All device I/O runs on a thread-pool thread, and properties are set from that
            // thread. Setting Processing first disables the commands for the whole run.
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    CurrentSettingStatus = SettingStatus.Processing;

                    // The port is opened for an explicit connect or after the connection was
                    // reported lost. A plain refresh reuses the open port.
                    if (isConnecting || _lostConnection)
                    {
                        // attempt to open the port
                        if (!_tcpCommunicator.Open())
                        {
                            _notificationService.Error($"Error connecting to Ethernet CCM {DeviceName} ({_tcpCommunicator.HostName})");
                            CurrentSettingStatus = SettingStatus.Fail;
                            return;
                        }

                        // register the connection with the module manager so that it is kept alive
                        SerialCommandCenterModuleManager.Instance.AddCcm(_tcpCommunicator);

                        // give the board time to restart / close open client connections
                        Thread.Sleep(_retrySleepMs);
                    }

                    var modeService = new ZigbeeBridgeModeService(_serialPortService.FentetroCommunicator);

                    // retrieve all Zigbee config data from the CCM
                    var configuration = modeService.RetrieveAllZigbeeInformation();

                    // Up to three extra attempts follow the first, so four in all. With a 1000 ms
                    // pause before each retry, a silent module costs about 3000 ms here.
                    var retries = 0;
                    while (configuration == null && retries < 3)
                    {
                        Thread.Sleep(_retrySleepMs);
                        configuration = modeService.RetrieveAllZigbeeInformation();
                        retries++;
                    }

                    // implies that the connection is not good
                    if (configuration == null)
                    {
                        _tcpCommunicator.Close();
                        CurrentSettingStatus = SettingStatus.Fail;
                        NotifyConnectionError();
                        return;
                    }

                    ZigbeeVersion = configuration.Version;
                    ZigbeeAddress = configuration.Address;
                    // The communicator is registered in the collection under the address just read
                    // from the module.
                    _fentetroCommunicatorCollectionService.Add(DeviceType.CommandCenterModule, _tcpCommunicator, ZigbeeAddress);

                    // The module's channel is mapped to the first entry of
                    // ZigbeeConfiguration.Channels that contains it, or to null if none does. The
                    // status is still Processing, so the setter does not write it back.
                    if(configuration.Channel != null)
                        SelectedZigbeeChannel = ZigbeeConfiguration.Channels.FirstOrDefault(z => z.Contains(configuration.Channel));

                    _lostConnection = false;
                    Connected = true;
                    // Publishing is turned on before the event so that it is actually sent.
                    _shouldPublish = true;
                    CurrentSettingStatus = SettingStatus.Success;
                    PublishArmoryDeviceChangedEvent();

                    if (isConnecting)
                    {
                        // send a connection successful notification message
                        NotifyConnectionSuccess();
                    }
                }
                catch (CombatDesktopException e)
                {
                    CurrentSettingStatus = SettingStatus.Fail;
                    if (isConnecting)
                    {
                        SerialCommandCenterModuleManager.Instance.RemoveCcm(_tcpCommunicator.HostName);
                        Connected = false;
                        NotifyConnectionError();
                    }
                }
                finally
                {
                    // Whatever the outcome, the communicator gets a fresh
                    // ZigbeeHailMessageFactory, so later traffic on it uses that factory.
                    RestoreMessageFactoryForZigbeeCommunication();
                }
            });
        }

        private void SaveAndWriteZigbeeChannel()
        {
            // Nothing is written while another operation is Processing or while publishing is off,
            // for example during a synchronize.
            if (CurrentSettingStatus == SettingStatus.Processing || !_shouldPublish)
            {
                return;
            }

            // An empty selection fails at once without contacting the module.
            if (string.IsNullOrEmpty(SelectedZigbeeChannel))
            {
                CurrentSettingStatus = SettingStatus.Fail;
                return;
            }

            ThreadPool.QueueUserWorkItem(s =>
            {
                try
                {
                    CurrentSettingStatus = SettingStatus.Processing;

                    var service = new ZigbeeBridgeModeService(_serialPortService.FentetroCommunicator);
                    var message = service.AssignZigbeeChannel(SelectedZigbeeChannel);

                    // The write counts as successful only for a non-null reply whose Success is
                    // true. Only then is the change published.
                    if (message != null && message.Success)
                    {
                        CurrentSettingStatus = SettingStatus.Success;
                        PublishArmoryDeviceChangedEvent();
                    }
                    else
                    {
                        CurrentSettingStatus = SettingStatus.Fail;
                    }
                }
                catch (CombatDesktopException)
                {
                    CurrentSettingStatus = SettingStatus.Fail;
                }
                finally
                {
                    RestoreMessageFactoryForZigbeeCommunication();
                }
            });
        }

        private void RestoreMessageFactoryForZigbeeCommunication()
        {
            _serialPortService.FentetroCommunicator.ChangeMessageFactory(new ZigbeeHailMessageFactory());
        }

        private void NotifyConnectionSuccess()
        {
            _notificationService.Success(DisplayResources.DeviceConnectedFormat.FormatWith(DeviceName, DeviceType.CommandCenterModule.ToName()));
        }

        private void NotifyConnectionError()
        {
            _notificationService.Error(DisplayResources.DeviceConnectionFailedFormat.FormatWith(DeviceName, DeviceType.CommandCenterModule.ToName()));
        }

        private void NotifyConnectionDisconnected()
        {
            _notificationService.Error(DisplayResources.DeviceDisconnectedFormat.FormatWith(DeviceName, DeviceType.CommandCenterModule.ToName()));
        }

        #endregion

        #region Event Handlers

        private void OnDeviceConnectionLost(DeviceConnectionLostEventArgs deviceConnectionLostEventArgs)
        {
            // Only TCP losses whose MAC address matches this module apply. The port is not closed
            // here. The state is marked lost so the next retrieval reopens it.
            if (deviceConnectionLostEventArgs.IsTcpDevice)
            {
                if (deviceConnectionLostEventArgs.TcpCommunicator.MacAddress == _tcpCommunicator.MacAddress)
                {
                    Connected = false;
                    _lostConnection = true;
                    PublishArmoryDeviceChangedEvent();
                    _fentetroCommunicatorCollectionService.Remove(_tcpCommunicator);
                }
            }
        }

        #endregion
        #region IDisposible

        protected override void Dispose(bool disposing)
        {
            // The lock and the Disposed check make repeated or concurrent calls do nothing after
            // the first.
            lock (this)
            {
                if (Disposed) return;

                if (disposing)
                {
                    // Only a managed dispose clears the lost flag and unsubscribes both handlers
                    // from the event hub.
                    _lostConnection = false;
                    _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
                    _eventHub.Unsubscribe<DeviceConnectionLostEventArgs>(OnDeviceConnectionLost);
                }

                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
