/*
 * Drives a serial-port device's Zigbee channel write and settings erase from the UI, on pool
 * threads. Setting SelectedZigbeeChannel marks the view Saving, switches the communicator's
 * message factory, and queues a write that waits for a restart-request message from the device.
 * ResetDevice queues an erase that waits for a restart-complete acknowledgement and then reloads
 * status through RefreshDevice. Both flows share one AutoResetEvent: each message handler checks
 * the COM port and sets it, and the send method's timed wait decides whether the status becomes
 * Set or Failed.
 */
namespace TalroDor.Windows.ViewModels {
    using System.Threading;
    using TalroDor.Windows.ViewModels.Helpers;
    using TalroDor.Common.Helpers;
    using global::PelbeNo.IO.Ports;
    using global::PelbeNo.IO.Ports.UsbDevice;
    using global::PelbeNo.IO.Ports.UsbDevice.Commands;
    using global::PelbeNo.IO.Ports.UsbDevice.Messages;
    using global::PelbeNo.Windows.Commands;
    using global::PelbeNo.Windows.Enums;
    public class ConfigurableHeroBlastDeviceViewModel : ResetableDeviceViewModel {

        #region Fields

        /// <summary>
        /// Shared by the erase and channel-write flows. Because it auto-resets, one Set releases
        /// one WaitOne and clears the signal, so a stray acknowledgement that arrives with no wait
        /// pending will satisfy the next wait.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent;

        #endregion

        #region Constructors and Destructors

        public ConfigurableHeroBlastDeviceViewModel(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator)
            : base(deviceInformation, serialPortCommunicator) {
            _autoResetEvent = new AutoResetEvent(false);
        }

        #endregion

        #region Public Properties

        public override bool CanRefresh {
            get {
                return true;
            }
        }

        /// <summary>
        /// Every assignment triggers a save attempt, including the one the base class makes through
        /// SetSelectedZigbeeChannel when a status response is loaded. SaveSelectedZigbeeChannel
        /// decides whether anything is actually sent.
        /// </summary>
        public string SelectedZigbeeChannel {
            get { return this.GetValue(() => this.SelectedZigbeeChannel); }
            set {
                this.SetValue(() => this.SelectedZigbeeChannel, value);
                this.SaveSelectedZigbeeChannel();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets Saving before LoadDeviceStatus, which finishes asynchronously and later sets Set or
        /// Failed, so commands see the busy state right away.
        /// </summary>
        protected override void RefreshDevice() {
            this.SetMessageFactory();
            this.CurrentSettingStatus = SettingStatus.Saving;
            this.LoadDeviceStatus();
            RelayCommand.FireCanExecuteChanged();
        }

        protected override bool CanResetDevice() {
            return true;
        }

        protected override void ResetDevice() {
            this.CurrentSettingStatus = SettingStatus.Saving;
            // Runs the erase send with the restart-complete handler bound, so the acknowledgement
            // can set the shared event while SendEraseDeviceSettingCommand waits.
            ThreadPool.QueueUserWorkItem(x => EventHubBinder<ClientAcknowledgeConsoleDeviceRestartComplete>.Bind(this.SendEraseDeviceSettingCommand, this.OnClientAcknowledgeConsoleDeviceRestartComplete));
            RelayCommand.FireCanExecuteChanged();
        }

        private void SendEraseDeviceSettingCommand() {
            ((DeviceCommand)new ServerEraseDeviceSettings(this.SerialPortCommunicator, this.DeviceType)).Send();
            // Waits up to 6000 ms. On a signal, RefreshDevice re-reads the device status, which
            // also moves the status back to Saving. On a timeout, only Failed is recorded.
            if (_autoResetEvent.WaitOne(6000)) {
                this.RefreshDevice();
                return;
            }
            this.CurrentSettingStatus = SettingStatus.Failed;
        }

        private void OnClientAcknowledgeConsoleDeviceRestartComplete(ClientAcknowledgeConsoleDeviceRestartComplete obj) {
            // Messages from other COM ports are ignored, so only this device's acknowledgement
            // releases the wait.
            if (!this.IsComPortMatch(((DeviceMessage)obj).ComPort))
                return;
            _autoResetEvent.Set();
        }

        private void SaveSelectedZigbeeChannel() {
            // Skips the save while another operation is in progress, or while ShouldPublish is
            // false (the base class clears it while applying synchronized data).
            if (this.CurrentSettingStatus == SettingStatus.Saving || !ShouldPublish)
                return;
            this.CurrentSettingStatus = SettingStatus.Saving;
            SetMessageFactory();
            System.Threading.ThreadPool.QueueUserWorkItem(s => EventHubBinder<ClientRequestConsoleDeviceApplicationRestart>.Bind(this.SendWriteZigbeeChannelCommand, this.OnClientRequestConsoleDeviceApplicationRestart));
            RelayCommand.FireCanExecuteChanged();
        }

        private void SetMessageFactory() {
            this.SerialPortCommunicator.ChangeMessageFactory(new HostDeviceSettingsMessageFactory(DeviceInformation.ComPort, SerialPortCommunicator));
        }

        private void SendWriteZigbeeChannelCommand() {
            ((DeviceCommand)new ServerWriteConsoleDeviceZigbeeChannel(this.SerialPortCommunicator, this.SelectedZigbeeChannel, this.DeviceInformation.DeviceType)).Send();
            // Waits 3000 ms for the device's restart request. A change event is published only on
            // success, and the status is then Set; otherwise it is Failed.
            var hasResponded = _autoResetEvent.WaitOne(3000);
            if (hasResponded)
                this.PublishArmoryDeviceChangedEvent();
            this.CurrentSettingStatus = hasResponded ? SettingStatus.Set : SettingStatus.Failed;
            RelayCommand.FireCanExecuteChanged();
        }

        private void OnClientRequestConsoleDeviceApplicationRestart(ClientRequestConsoleDeviceApplicationRestart obj) {
            if (!this.IsComPortMatch(((DeviceMessage)obj).ComPort))
                return;
            _autoResetEvent.Set();
        }

        protected override string GetSelectedZigbeeChannel() {
            return this.SelectedZigbeeChannel;
        }

        protected override void SetSelectedZigbeeChannel(string zigbeeChannel) {
            this.SelectedZigbeeChannel = zigbeeChannel;
        }

        #endregion
    }
}
