/*
 * Base class for device view models that can be reset and renamed; subclasses supply the reset
 * itself and an optional Zigbee channel. The class listens for armory synchronize events on the
 * event hub and adopts the name and id of a matching device. It publishes
 * ArmoryDeviceChangedEventArgs when the name changes. LoadDeviceStatus queries the device on a
 * pool thread; a response from this COM port updates the cached ids, channel, and mileage, and is
 * republished as a UsbArmoryDeviceEventArgs. ShouldPublish is cleared while incoming sync data is
 * applied, so those updates are not echoed back.
 */
namespace TalroDor.Windows.ViewModels {
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows.Input;
    using TalroDor.Common.Helpers;
    using TalroDor.Windows.ViewModels.EventArguments;
    using TalroDor.Data.SQL.EventArguments;
    using TalroDor.Windows.ViewModels.Helpers;
    using global::PelbeNo.Common;
    using global::PelbeNo.Common.Utility;
    using global::PelbeNo.IO.Ports;
    using global::PelbeNo.IO.Ports.UsbDevice;
    using global::PelbeNo.IO.Ports.UsbDevice.Commands;
    using global::PelbeNo.IO.Ports.UsbDevice.Messages;
    using global::PelbeNo.Windows.Commands;
    using global::PelbeNo.Windows.Enums;
    public abstract class ResetableDeviceViewModel : ConfigurableDeviceViewModel {
        #region Fields

        /// <summary>
        /// Set by OnClientStatusResponse and awaited for up to 3000 ms by SendClientStatusRequest.
        /// </summary>
        private readonly AutoResetEvent _autoResetEventServerStatus = new AutoResetEvent(false);
        private readonly IEventHub _eventHub;
        /// <summary>
        /// Also read by subclasses, which skip their own saves while it is false.
        /// </summary>
        protected bool ShouldPublish = true;

        /// <summary>
        /// Resolves the event hub from Container and passes it to the main constructor.
        /// </summary>
        protected ResetableDeviceViewModel(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator) : this(deviceInformation, serialPortCommunicator, Container.GetObject<IEventHub>()) {}

        protected ResetableDeviceViewModel(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator, IEventHub eventHub) : base(deviceInformation, serialPortCommunicator) {
            ResetCommand = new RelayCommand(x => this.ResetDevice(), x => this.CanResetDevice());
            _eventHub = eventHub;
            // Subscribes for the object's lifetime. The handler ignores events this instance sent
            // itself.
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(this.OnArmorySynchronizeOccurredEventArgs);
            EditDeviceNameCommand = new RelayCommand(EditDeviceName, CanEditDeviceName);
            DoneEditingDeviceNameCommand = new RelayCommand(DoneEditingDeviceName, CanDoneEditingDeviceName);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Each assignment publishes a change event unless ShouldPublish is false.
        /// </summary>
        public string DeviceName {
            get { return this.GetValue(() => this.DeviceName); }
            set {
                this.SetValue(() => this.DeviceName, value);
                this.PublishArmoryDeviceChangedEvent();
            }
        }

        public ICommand DoneEditingDeviceNameCommand { get; private set; }

        public ICommand EditDeviceNameCommand { get; private set; }

        public bool IsEditingDeviceName {
            get { return this.GetValue(() => this.IsEditingDeviceName); }
            set {
                this.SetValue(() => this.IsEditingDeviceName, value);
            }
        }

        public RelayCommand ResetCommand { get; set; }

        /// <summary>
        /// Write-only. It caches the Zigbee and infrared ids that later form this device's
        /// identity, passes the channel to the subclass, and copies the mileage.
        /// </summary>
        protected ClientStatusResponse LastClientStatusResponse {
            set {
                this._lastClientStatusResponse = value;
                this._zigbeeId = value.ZigbeeId;
                this._shortRangeRadioFrequencyId = value.ShortRangeRadioFrequencyId;
                this.SetSelectedZigbeeChannel(value.ZigbeeChannel);
                this.Mileage = value.Mileage;
            }
        }
        #endregion

        #region Methods

        protected abstract bool CanResetDevice();

        protected abstract void ResetDevice();

        private bool CanDoneEditingDeviceName(object arg) {
            return true;
        }

        private bool CanEditDeviceName(object arg) {
            return true;
        }

        private void DoneEditingDeviceName(object obj) {
            this.IsEditingDeviceName = false;
        }

        private void EditDeviceName(object obj) {
            this.IsEditingDeviceName = true;
        }

        protected virtual string GetSelectedZigbeeChannel() {
            return null;
        }

        /// <summary>
        /// Caches the response before publishing, so the UsbArmoryDeviceEventArgs carries it, and
        /// sets the event last to wake SendClientStatusRequest.
        /// </summary>
        protected virtual void OnClientStatusResponse(ClientStatusResponse obj) {
            if (!this.IsComPortMatch(((DeviceMessage)obj).ComPort))
                return;
            this.LastClientStatusResponse = obj;
            this.PublishUsbArmoryDeviceEvent();

            this._autoResetEventServerStatus.Set();
        }

        protected void SendClientStatusRequest() {
            ((DeviceCommand)new ServerStatusCommand(this.SerialPortCommunicator)).Send();

            var hasResponded = _autoResetEventServerStatus.WaitOne(3000);
            CurrentSettingStatus = hasResponded ? SettingStatus.Set : SettingStatus.Failed;
        }

        #region Implementation

        private PelbeNo.IO.Ports.UsbDevice.Messages.ClientStatusResponse _lastClientStatusResponse;
        /// <summary>
        /// Stays empty until a matching sync event supplies it. Until then, identity matching
        /// relies on the Zigbee and infrared ids from the last status response.
        /// </summary>
        private Guid _id;
        private string _shortRangeRadioFrequencyId;
        private string _zigbeeId;

        protected virtual void SetSelectedZigbeeChannel(string zigbeeChannel) {}

        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj) {
            if (this.Equals(obj.Sender))
                return;

            // Only the infrared and Zigbee addresses are known here, so MAC and RS-485 stay null
            // and never produce a match.
            var armoryDeviceIdentity = new ArmoryDeviceIdentity(_id, _shortRangeRadioFrequencyId, _zigbeeId);

            var armoryDevice = obj.DevicesToAddOrUpdate.FirstOrDefault(armoryDeviceIdentity.IsMatch);
            if (armoryDevice == null)
                return;

            // Clearing ShouldPublish stops the DeviceName setter from republishing the name that
            // just arrived. An existing id is kept; only an empty one is replaced.
            this.ShouldPublish = false;
            if (_id.IsEmpty())
                _id = armoryDevice.Id;
            this.DeviceName = armoryDevice.DeviceName;
            this.ShouldPublish = true;
        }

        protected void PublishArmoryDeviceChangedEvent() {
            if (!ShouldPublish)
                return;

            // The change event includes the current name and the subclass's channel. Empty values
            // are ignored by receivers, and the identity comes from the cached id and addresses.
            var armoryDeviceChangedEventArgs = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(_id)
                .SetInfraredAddress(_shortRangeRadioFrequencyId)
                .SetZigbeeAddress(_zigbeeId)
                .SetName(this.DeviceName)
                .SetZigbeeChannel(this.GetSelectedZigbeeChannel())
                .Build();

            _eventHub.Publish(armoryDeviceChangedEventArgs);
        }

        private void PublishUsbArmoryDeviceEvent() {
            var usbArmoryDeviceEventArgs = new UsbArmoryDeviceEventArgs(_lastClientStatusResponse);
            _eventHub.Publish(usbArmoryDeviceEventArgs);
        }

        /// <summary>
        /// The requester is disposed after each request. The status is set before
        /// OnClientStatusResponse runs, so code reached from that handler sees Set rather than
        /// Saving.
        /// </summary>
        protected void LoadDeviceStatus() {
            System.Threading.ThreadPool.QueueUserWorkItem(x => {
                using (var serverStatusAndUsbOperationRequester = new ServerStatusAndUsbOperationRequester(this.SerialPortCommunicator)) {
                    var hasResponded = serverStatusAndUsbOperationRequester.TryRequest();
                    CurrentSettingStatus = hasResponded ? SettingStatus.Set : SettingStatus.Failed;
                    if (hasResponded)
                        this.OnClientStatusResponse(serverStatusAndUsbOperationRequester.ClientStatusResponse);
                    RelayCommand.FireCanExecuteChanged();
                }
            });
        }

        #endregion

        #endregion
    }
}
