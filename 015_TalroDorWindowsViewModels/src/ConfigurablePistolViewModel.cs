/*
 * Drives a pistol device's magazine-capacity and sub-type settings over a serial port and tracks
 * whether a magazine is inserted. Each device operation points the communicator at this device's
 * message factory, then queues a thread-pool work item that binds a send method to its response
 * handler through the event hub. The send method blocks on an AutoResetEvent that the handler
 * sets, and a timeout turns the result into Fail. A refresh chains the steps: USB setup, a status
 * request, the sub-type request, then the capacity request. Two status properties,
 * CurrentSettingStatus and SubTypeSettingStatus, gate refresh and reset and suppress writes while
 * they are Processing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Common.Helpers;

namespace TalroDor.Windows.ViewModels
{
    public class ConfigurablePistolViewModel : ResetableDeviceViewModel
    {
        #region Constructors
        /// <summary>
        /// Both statuses start at Success so refresh and reset are allowed at once. The magazine
        /// insert and remove subscriptions last for the object's lifetime and are undone in
        /// Dispose.
        /// </summary>
        public ConfigurablePistolViewModel(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator) : base(deviceInformation, serialPortCommunicator)
        {
            CurrentSettingStatus = SettingStatus.Success;

            SubTypeSettingStatus = SettingStatus.Success;


            // Every instance is given the same static array of capacities.
            AvaialbleMagazineCapacities = PistolMagaizingSizes;
            AvailableSubTypes = new ObservableCollection<EnumDisplay<SubType>>() { new EnumDisplay<SubType>(SubType.Factory, "Factory"), new EnumDisplay<SubType>(SubType.ExtendedMagazine, "Extended Magazine") };

            _eventHub = Container.GetObject<IEventHub>();
            _eventHub.Subscribe<ClientMagazineInserted>(OnClientMagazineInserted);
            _eventHub.Subscribe<ClientMagazineRemoved>(OnClientMagazineRemoved);
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// The capacities the selection may take. SetCapacity replaces any device-reported value
        /// outside this array with null.
        /// </summary>
        public int[] AvaialbleMagazineCapacities
        {
            get { return GetValue(() => AvaialbleMagazineCapacities); }
            set { SetValue(() => AvaialbleMagazineCapacities, value); }
        }

        /// <summary>
        /// Determines if the user can refresh the device
        /// </summary>
        public override bool CanRefresh { get { return CurrentSettingStatus != SettingStatus.Processing && SubTypeSettingStatus != SettingStatus.Processing; } }

        /// <summary>
        /// Set true by an insert event, false by a remove event, and from the device's answer in a
        /// capacity response.
        /// </summary>
        public bool HasMagazine
        {
            get { return GetValue(() => HasMagazine); }
            set { SetValue(() => HasMagazine, value); }
        }

        /// <summary>
        /// Empty while a magazine is present, otherwise the localized no-magazine text.
        /// </summary>
        public string MagazineStatus
        {
            get { return GetValue(() => MagazineStatus); }
            set { SetValue(() => MagazineStatus, value); }
        }

        /// <summary>
        /// Every assignment tries to write the value to the device. When the value comes from the
        /// device, SetCapacity first sets CurrentSettingStatus to Processing, so
        /// SaveMagazineCapacty returns and nothing is echoed back. For example, an insert reporting
        /// 30 selects 30 without sending a write.
        /// </summary>
        public int? SelectedMagazineCapacity
        {
            get { return GetValue(() => SelectedMagazineCapacity); }
            set
            {
                SetValue(() => SelectedMagazineCapacity, value);

                SaveMagazineCapacty();
            }
        }

        public ObservableCollection<EnumDisplay<SubType>> AvailableSubTypes
        {
            get { return GetValue(() => AvailableSubTypes); }
            set { SetValue(() => AvailableSubTypes, value); }
        }

        /// <summary>
        /// Assigning tries to write the sub type to the device. A value read from the device
        /// arrives while SubTypeSettingStatus is Processing, so no write follows.
        /// </summary>
        public SubType SelectedSubType
        {
            get { return GetValue(() => SelectedSubType); }
            set
            {
                SetValue(() => SelectedSubType, value);

                SaveSubType();
            }
        }

        /// <summary>
        /// The setting status of the sub type
        /// </summary>
        public SettingStatus SubTypeSettingStatus
        {
            get { return GetValue(() => SubTypeSettingStatus); }
            set { SetValue(() => SubTypeSettingStatus, value); }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// The Processing guard stops a second write from starting while one is pending. Firing
        /// CanExecuteChanged afterwards disables refresh and reset until the write ends.
        /// </summary>
        private void SaveSubType()
        {
            if (SubTypeSettingStatus == SettingStatus.Processing)
            {
                return;
            }

            SubTypeSettingStatus = SettingStatus.Processing;

            SetMessageFactory();

            ThreadPool.QueueUserWorkItem(s =>
                                         {
                                             EventHubBinder<ClientWriteDeviceSubTypeResponse>.Bind(SendWriteSubTypeRequest, OnClientWriteDeviceSubTypeResponse);
                                         });

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Responses from other COM ports are ignored. A match releases the wait in
        /// SendWriteSubTypeRequest.
        /// </summary>
        private void OnClientWriteDeviceSubTypeResponse(ClientWriteDeviceSubTypeResponse obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            _writeSubTypeAutoResetEvent.Set();
        }

        /// <summary>
        /// Runs on a pool thread and waits up to 1000 ms for the acknowledgement, giving Fail when
        /// the wait times out.
        /// </summary>
        private void SendWriteSubTypeRequest()
        {
            new ServerWriteDeviceSubType(SerialPortCommunicator, SelectedSubType, "SUB_TYPE").Send();

            SubTypeSettingStatus = _writeSubTypeAutoResetEvent.WaitOne(1000) ? SettingStatus.Success : SettingStatus.Fail;

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Same condition as CanRefresh: no capacity or sub-type operation may be in progress.
        /// </summary>
        protected override bool CanResetDevice()
        {
            return CurrentSettingStatus != SettingStatus.Processing && SubTypeSettingStatus != SettingStatus.Processing;
        }

        /// <summary>
        /// USB setup is sent only until the flag is set; a successful reset clears it so the
        /// restarted device is set up again.
        /// </summary>
        protected override void RefreshDevice()
        {
            SetUsbOperation();

            LoadSubType();
        }

        /// <summary>
        /// Only starts the status request; the sub-type request follows from
        /// OnClientStatusResponse.
        /// </summary>
        private void LoadSubType()
        {
            SubTypeSettingStatus = SettingStatus.Processing;

            SetMessageFactory();

            ThreadPool.QueueUserWorkItem(x =>
                                         {
                                             EventHubBinder<ClientStatusResponse>.Bind(SendClientStatusRequest, OnClientStatusResponse);
                                         });
        }

        /// <summary>
        /// After the base handling, each status response queues the sub-type request, so the sub
        /// type is read only once a status answer has arrived.
        /// </summary>
        protected override void OnClientStatusResponse(ClientStatusResponse obj)
        {
            base.OnClientStatusResponse(obj);

            ThreadPool.QueueUserWorkItem(s =>
                                         {
                                             EventHubBinder<ClientRequestDeviceSubTypeResponse>.Bind(SendLoadSubTypeRequest, OnClientRequestDeviceSubTypeResponse);
                                         });
        }

        /// <summary>
        /// Marking Processing before assigning SelectedSubType keeps its setter from writing the
        /// value back. Setting the event lets SendLoadSubTypeRequest turn the status to Success.
        /// The message is then set from HasMagazine as it stands, because the capacity load runs
        /// asynchronously and its response rewrites MagazineStatus later.
        /// </summary>
        private void OnClientRequestDeviceSubTypeResponse(ClientRequestDeviceSubTypeResponse obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            SubTypeSettingStatus = SettingStatus.Processing;

            SelectedSubType = obj.SubType;

            _requestSubTypeAutoResetEvent.Set();

            LoadMagazineCapacity();

            MagazineStatus = HasMagazine ? string.Empty : DisplayResources.NoMagazineInserted;
        }

        private void SendLoadSubTypeRequest()
        {
            new ServerRequestDeviceSubType(SerialPortCommunicator, "SUB_TYPE").Send();

            // Allows 2000 ms, twice the wait used for writes.
            SubTypeSettingStatus = _requestSubTypeAutoResetEvent.WaitOne(2000) ? SettingStatus.Success : SettingStatus.Fail;

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Marking both statuses Processing blocks refresh, reset and both writes until the chain
        /// finishes.
        /// </summary>
        protected override void ResetDevice()
        {
            SubTypeSettingStatus = SettingStatus.Processing;

            CurrentSettingStatus = SettingStatus.Processing;

            SetMessageFactory();

            ThreadPool.QueueUserWorkItem(x =>
                                         {
                                             EventHubBinder<ClientAcknowledgeConsoleDeviceRestartComplete>.Bind(EraseDeviceSettingsAndReset, OnClientAcknowledgeConsoleDeviceRestartComplete);
                                         });

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Erases settings, pauses 500 ms, then restarts into the application and waits up to 3000
        /// ms for the restart acknowledgement. On success it clears the USB flag so RefreshDevice
        /// repeats the setup on the restarted device and reloads the settings. On timeout only
        /// CurrentSettingStatus becomes Fail.
        /// </summary>
        private void EraseDeviceSettingsAndReset()
        {
            new ServerEraseDeviceSettings(SerialPortCommunicator, DeviceType).Send();

            Thread.Sleep(500);

            new ServerReset(SerialPortCommunicator, SoftwareState.Application).Send();

            if (_resetAutoResetEvent.WaitOne(3000))
            {
                _isUsbOperationSet = false;

                RefreshDevice();
            }
            else
            {
                CurrentSettingStatus = SettingStatus.Fail;
            }
        }

        /// <summary>
        /// Started from the sub-type response, so capacity is read after the sub type.
        /// </summary>
        private void LoadMagazineCapacity()
        {
            CurrentSettingStatus = SettingStatus.Processing;

            SetMessageFactory();

            ThreadPool.QueueUserWorkItem(s =>
                                         {
                                             EventHubBinder<ClientRequestCO2CapacityResponse>.Bind(SendMagazineCapacityRequest, OnClientRequestCapacityResponse);
                                         });
        }

        /// <summary>
        /// Releases the wait in EraseDeviceSettingsAndReset only for this device's port.
        /// </summary>
        private void OnClientAcknowledgeConsoleDeviceRestartComplete(ClientAcknowledgeConsoleDeviceRestartComplete obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            _resetAutoResetEvent.Set();
        }

        /// <summary>
        /// The insert message carries the capacity, which is applied through SetCapacity so it is
        /// not written back.
        /// </summary>
        private void OnClientMagazineInserted(ClientMagazineInserted obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            SetCapacity(obj.CO2Capacity);

            HasMagazine = true;

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Removing the magazine during a capacity operation marks it Fail. The pending send method
        /// still assigns its own result when its wait ends.
        /// </summary>
        private void OnClientMagazineRemoved(ClientMagazineRemoved obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            if (CurrentSettingStatus == SettingStatus.Processing)
            {
                CurrentSettingStatus = SettingStatus.Fail;
            }

            HasMagazine = false;

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// SetCapacity sets Success here. Setting the event afterwards lets
        /// SendMagazineCapacityRequest record Success as well.
        /// </summary>
        private void OnClientRequestCapacityResponse(ClientRequestCO2CapacityResponse obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            MagazineStatus = string.Empty;

            HasMagazine = obj.HasMagazine;

            if (HasMagazine)
            {
                SetCapacity(obj.CO2Capacity);
            }
            else
            {
                MagazineStatus = DisplayResources.NoMagazineInserted;
            }

            _capacityAutoResetEvent.Set();
        }

        private void OnClientWriteCapacityResponse(ClientWriteCO2CapacityResponse obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            _writeCapacityAutoResetEvent.Set();
        }

        /// <summary>
        /// Returns while any capacity operation, or SetCapacity, has the status at Processing. That
        /// keeps device-sourced values from being written back.
        /// </summary>
        private void SaveMagazineCapacty()
        {
            if (CurrentSettingStatus == SettingStatus.Processing)
            {
                return;
            }

            CurrentSettingStatus = SettingStatus.Processing;

            SetMessageFactory();

            ThreadPool.QueueUserWorkItem(s =>
                                         {
                                             EventHubBinder<ClientWriteCO2CapacityResponse>.Bind(SendWriteMagazineCapacityMessage, OnClientWriteCapacityResponse);
                                         });
        }

        /// <summary>
        /// Waits up to 1000 ms for OnClientRequestCapacityResponse; a timeout gives Fail.
        /// </summary>
        private void SendMagazineCapacityRequest()
        {
            new ServerRequestCO2Capacity(SerialPortCommunicator).Send();

            CurrentSettingStatus = _capacityAutoResetEvent.WaitOne(1000) ? SettingStatus.Success : SettingStatus.Fail;

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// A null selection, such as one cleared by SetCapacity for an unknown value, sends no
        /// message.
        /// </summary>
        private void SendWriteMagazineCapacityMessage()
        {
            if (SelectedMagazineCapacity == null)
            {
                return;
            }

            new ServerWriteCO2Capacity(SerialPortCommunicator, SelectedMagazineCapacity.Value).Send();

            // Waits up to 1000 ms for the write acknowledgement.
            CurrentSettingStatus = _writeCapacityAutoResetEvent.WaitOne(1000) ? SettingStatus.Success : SettingStatus.Fail;

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Example: a device reporting 60 is not in {15, 30, 40, 45, 90}, so null is selected; 45
        /// stays 45. The Processing status around the assignment suppresses the save.
        /// </summary>
        private void SetCapacity(int? capacity)
        {
            CurrentSettingStatus = SettingStatus.Processing;

            if (capacity != null && !AvaialbleMagazineCapacities.Contains(capacity.Value))
            {
                capacity = null;
            }

            SelectedMagazineCapacity = capacity;

            CurrentSettingStatus = SettingStatus.Success;
        }

        /// <summary>
        /// Called before each operation so replies are parsed by a factory bound to this device's
        /// COM port.
        /// </summary>
        private void SetMessageFactory()
        {
            SerialPortCommunicator.ChangeMessageFactory(new HostDeviceSettingsMessageFactory(DeviceInformation.ComPort, SerialPortCommunicator));
        }

        /// <summary>
        /// Turns on USB operation and magazine debug, then restarts into the application, pausing
        /// 100, 100 and 300 ms between sends.
        /// </summary>
        private void SetUsbOperation()
        {
            if (_isUsbOperationSet)
            {
                return;
            }

            new ServerSetUsbOperation(SerialPortCommunicator, true).Send();

            Thread.Sleep(100);

            new ServerSetMagazineDebug(SerialPortCommunicator, true).Send();

            Thread.Sleep(100);

            new ServerReset(SerialPortCommunicator, SoftwareState.Application).Send();

            Thread.Sleep(300);

            _isUsbOperationSet = true;
        }

        /// <summary>
        /// The lock and Disposed check make repeated calls return early. Unsubscribing stops the
        /// hub from calling handlers on a disposed object before the wait handles are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    _eventHub.Unsubscribe<ClientMagazineInserted>(OnClientMagazineInserted);

                    _eventHub.Unsubscribe<ClientMagazineRemoved>(OnClientMagazineRemoved);

                    _resetAutoResetEvent.Dispose();

                    _capacityAutoResetEvent.Dispose();

                    _writeCapacityAutoResetEvent.Dispose();

                    _requestSubTypeAutoResetEvent.Dispose();

                    _writeSubTypeAutoResetEvent.Dispose();
                }

                base.Dispose(disposing);
            }
        }

        #endregion Methods

        #region Fields
        private readonly IEventHub _eventHub;
        /// <summary>
        /// Set once USB setup has been sent; cleared after a successful reset.
        /// </summary>
        private bool _isUsbOperationSet;
        /// <summary>
        /// Each event pairs one response handler with one waiting send method. Auto-reset means
        /// each Set releases a single wait.
        /// </summary>
        private readonly AutoResetEvent _capacityAutoResetEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent _requestSubTypeAutoResetEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent _resetAutoResetEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent _writeCapacityAutoResetEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent _writeSubTypeAutoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// The only capacities that can be selected.
        /// </summary>
        private static readonly int[] PistolMagaizingSizes = { 15, 30, 40, 45, 90 };
        #endregion Fields
    }
}
