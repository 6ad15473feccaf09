/*
 * Configures a vest device over its serial port: erasing its settings, refreshing its status,
 * writing the Zigbee channel and, when USB operation is allowed, reading and writing the power
 * setting. Each operation marks a status Pending. A thread-pool item then runs a send method
 * paired with a reply handler through EventHubBinder. The send method waits up to 3000 ms on one
 * shared AutoResetEvent that the handler sets, and records Successful or TimedOut. Before each
 * operation the communicator gets a message factory tied to this device's COM port.
 */
using System.Threading;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Common.Helpers;
namespace TalroDor.Windows.ViewModels
{
    public class ConfigurableVestViewModel : ResetableDeviceViewModel
    {
        private const int UsbOperationSettingNumberForWirelessTargetAndRespawnPod = 7;

        /// <summary>
        /// Starts unsignalled and resets after releasing one waiter, so each send blocks until its
        /// handler calls Set or 3000 ms pass.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(initialState: false);

        public string[] AvailablePowerSettings
        {
            get { return GetValue<ConfigurableVestViewModel, string[]>(c => c.AvailablePowerSettings); }
            set { SetValue<ConfigurableVestViewModel, string[]>(c => c.AvailablePowerSettings, value); }
        }

        /// <summary>
        /// Only the setting status blocks refreshing; a pending power-setting operation does not.
        /// </summary>
        public override bool CanRefresh => base.CurrentSettingStatus != SettingStatus.Pending;

        public bool AllowUsbOperation
        {
            get { return GetValue<ConfigurableVestViewModel, bool>(c => c.AllowUsbOperation); }
            set { SetValue<ConfigurableVestViewModel, bool>(c => c.AllowUsbOperation, value); }
        }

        public string SelectedZigbeeChannel
        {
            get { return GetValue<ConfigurableVestViewModel, string>(c => c.SelectedZigbeeChannel); }
            set
            {
                SetValue<ConfigurableVestViewModel, string>(c => c.SelectedZigbeeChannel, value);
                // Every assignment tries a write, including the one from SetSelectedZigbeeChannel.
                // The write is dropped while another is pending or when ShouldPublish is false.
                SaveSelectedZigbeeChannel();
            }
        }

        public string SelectedPowerSetting
        {
            get { return GetValue<ConfigurableVestViewModel, string>(c => c.SelectedPowerSetting); }
            set
            {
                var beforeValue = SelectedPowerSetting;

                // Nothing is stored while USB operation is off, and an unchanged value causes no
                // write.
                if (!AllowUsbOperation || Equals(value, beforeValue)) return;
                
                SetValue<ConfigurableVestViewModel, string>(c => c.SelectedPowerSetting, value);
                
                // Only a change away from a non-empty value is written, so the first value filled
                // in from a device reply is just displayed.
                if (!string.IsNullOrEmpty(beforeValue)) SaveSelectedPowerSetting();
            }
        }

        public ConfigurableVestViewModel(IDeviceSoftwareInformation deviceSoftwareInformation, ISerialPortCommunicator communicator, bool allowUsbOperation)
            : base(deviceSoftwareInformation, communicator)
        {
            AvailablePowerSettings = PowerSettings;

            AllowUsbOperation = allowUsbOperation;
        }

        /// <summary>
        /// Resetting restarts both reads, so it waits until neither status is pending.
        /// </summary>
        protected override bool CanResetDevice() => CurrentSettingStatus != SettingStatus.Pending && CurrentPowerSettingStatus != SettingStatus.Pending;

        protected override void ResetDevice()
        {
            SetMessageFactory();

            if (AllowUsbOperation)
            {
                CurrentPowerSettingStatus = SettingStatus.Pending;

              ThreadPool.QueueUserWorkItem(x => EventHubBinder<ClientAcknowledgeSettingUsbOperation>.Bind(SendGetSettingsCommand, OnClientAcknowledgeSettingUsbOperation));
            }

            CurrentSettingStatus = SettingStatus.Pending;

            // Erasing runs on a pool thread because SendEraseDeviceSettingCommand blocks for up to
            // 3000 ms and then refreshes.
            ThreadPool.QueueUserWorkItem(x => EventHubBinder<ClientAcknowledgeConsoleDeviceRestartComplete>.Bind(SendEraseDeviceSettingCommand, OnClientAcknowledgeConsoleDeviceRestartComplete));
            RelayCommand.FireCanExecuteChanged();
        }
        private void SendEraseDeviceSettingCommand()
        {
            new ServerEraseDeviceSettings(SerialPortCommunicator, DeviceType).Send();
            // On success RefreshDevice marks the statuses Pending again; on timeout only the
            // setting status becomes TimedOut.
            if (_autoResetEvent.WaitOne(3000))
            {
                RefreshDevice();
                return;
            }
            CurrentSettingStatus = SettingStatus.TimedOut;
        }
        private void OnClientAcknowledgeConsoleDeviceRestartComplete(ClientAcknowledgeConsoleDeviceRestartComplete obj)
        {
            // Replies for other COM ports are ignored so they cannot release this device's wait.
            if (!IsComPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }
        protected override void RefreshDevice()
        {
            SetMessageFactory();

            if (AllowUsbOperation)
            {
                CurrentPowerSettingStatus = SettingStatus.Pending;

                ThreadPool.QueueUserWorkItem(x => EventHubBinder<ClientAcknowledgeSettingUsbOperation>.Bind(SendGetSettingsCommand, OnClientAcknowledgeSettingUsbOperation));
            }

            CurrentSettingStatus = SettingStatus.Pending;

            LoadDeviceStatus();

            RelayCommand.FireCanExecuteChanged();
        }
        private void SaveSelectedZigbeeChannel()
        {
            if (CurrentSettingStatus == SettingStatus.Pending || !ShouldPublish) return;

            CurrentSettingStatus = SettingStatus.Pending;
            SetMessageFactory();
            ThreadPool.QueueUserWorkItem(s => EventHubBinder<ClientRequestConsoleDeviceApplicationRestart>.Bind(SendWriteZigbeeChannelCommand, OnClientRequestConsoleDeviceApplicationRestart));
            RelayCommand.FireCanExecuteChanged();
        }
        private void SaveSelectedPowerSetting()
        {
            // This check also covers the handler's own assignment of SelectedPowerSetting while a
            // read or write is in flight, so that assignment cannot queue another write.
            if (CurrentPowerSettingStatus == SettingStatus.Pending) return;
            
            CurrentPowerSettingStatus = SettingStatus.Pending;
            SetMessageFactory();
            ThreadPool.QueueUserWorkItem(s => EventHubBinder<ClientAcknowledgeSettingUsbOperation>.Bind(SendWritePowerSettingCommand, OnClientAcknowledgeSettingUsbOperation));
            RelayCommand.FireCanExecuteChanged();
        }
        private void SendWriteZigbeeChannelCommand()
        {
            new ServerWriteConsoleDeviceZigbeeChannel(SerialPortCommunicator, SelectedZigbeeChannel, DeviceInformation.DeviceType).Send();
            // The write counts as acknowledged when a ClientRequestConsoleDeviceApplicationRestart
            // for this COM port arrives; only then is the change published.
            var isSuccessful = _autoResetEvent.WaitOne(3000);

            if (isSuccessful) PublishArmoryDeviceChangedEvent();

            CurrentSettingStatus = isSuccessful ? SettingStatus.Successful : SettingStatus.TimedOut;

            RelayCommand.FireCanExecuteChanged();
        }
        private void SendWritePowerSettingCommand()
        {
            new ServerWriteSetting(SerialPortCommunicator, UsbOperationSettingNumberForWirelessTargetAndRespawnPod).Send();
            CurrentPowerSettingStatus = _autoResetEvent.WaitOne(3000) ? SettingStatus.Successful : SettingStatus.TimedOut;
            RelayCommand.FireCanExecuteChanged();
        }

        private void SendGetSettingsCommand()
        {
            // The reply fills SelectedPowerSetting through OnClientAcknowledgeSettingUsbOperation
            // before this wait is released.
            new ServerGetSettings(SerialPortCommunicator).Send();
            CurrentPowerSettingStatus = _autoResetEvent.WaitOne(3000) ? SettingStatus.Successful : SettingStatus.TimedOut;
            RelayCommand.FireCanExecuteChanged();
        }

        private void SendResetApplication()
        {
            new ServerReset(SerialPortCommunicator, SoftwareState.Application).Send();
        }

        private void OnClientRequestConsoleDeviceApplicationRestart(ClientRequestConsoleDeviceApplicationRestart obj)
        {
            if(!IsComPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }

        private void OnClientAcknowledgeSettingUsbOperation(ClientAcknowledgeSettingUsbOperation message)
        {
            // A reply without an Enabled value leaves the event unset, so the waiting send method
            // times out unless another reply arrives.
            if (!message.Enabled.HasValue) return;

            var wasPowerSettingEmpty = string.IsNullOrEmpty(SelectedPowerSetting);
            // Example: on the first read, with an empty setting, Enabled = true just shows
            // WallMode. Once a value has been shown, a reply also sends a reset into the
            // application state.
            SelectedPowerSetting = message.Enabled.Value ? DisplayResources.WallMode : DisplayResources.BatteryMode;
            if(!wasPowerSettingEmpty) SendResetApplication();
            _autoResetEvent.Set();
        }

        private void SetMessageFactory()
        {
            SerialPortCommunicator.ChangeMessageFactory(new HostDeviceSettingsMessageFactory(DeviceInformation.ComPort, SerialPortCommunicator));
        }

        protected override string GetSelectedZigbeeChannel()
        {
            return SelectedZigbeeChannel;
        }

        protected override void SetSelectedZigbeeChannel(string zigbeeChannel)
        {
            SelectedZigbeeChannel = zigbeeChannel;
        }
    }
}
