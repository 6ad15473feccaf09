/*
 * Lets the user read and change a connected device's sub type and CO2 magazine capacity over its
 * serial link, and erase its settings. Every exchange follows the same pattern: a Load/Save/Reset
 * method marks its status Unknown, installs the settings message factory, and queues an
 * EventHubBinder on the thread pool. The binder pairs a Send method, which sends a request and
 * blocks on an AutoResetEvent with a timeout, with a response handler that checks the COM port and
 * sets that event. A refresh chains three reads in order: status, sub type, then magazine
 * capacity. Magazine insert and remove events from the event hub update the magazine fields at any
 * time.
 */
using TalroDor.Windows.ViewModels.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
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
using TalroDor.Common.Helpers;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// View model for one device port; responses for other ports are ignored by comparing each
    /// message's ComPort with this device.
    /// </summary>
    public class ConfigurableM4R2ViewModel : ResetableDeviceViewModel
    {
        readonly IEventHub _eventHub;
        /// <summary>
        /// One event per request kind; each is set only by the matching response handler and waited
        /// on only by the matching Send method.
        /// </summary>
        readonly AutoResetEvent _requestCapacityAutoResetEvent = new AutoResetEvent(false);
        readonly AutoResetEvent _requestSubTypeAutoResetEvent = new AutoResetEvent(false);
        readonly AutoResetEvent _resetAutoResetEvent = new AutoResetEvent(false);
        readonly AutoResetEvent _writeCapacityAutoResetEvent = new AutoResetEvent(false);
        readonly AutoResetEvent _writeSubTypeAutoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Kept true after the USB setup commands are sent once, and cleared after a reset
        /// acknowledgement so the next refresh sends them again.
        /// </summary>
        bool _isUsbOperationSet;

        public ConfigurableM4R2ViewModel(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator)
            : base(deviceInformation, serialPortCommunicator)
        {
            // Starts as Success so the sub type alone does not disable refresh or reset before the
            // first load.
            SubTypeSettingStatus = SettingStatus.Success;
            AvailableSubTypes = new ObservableCollection<EnumDisplay<SubType>>
            {
                new EnumDisplay<SubType>(SubType.Factory, "Factory"),
                new EnumDisplay<SubType>(SubType.Rifler, "Rifler"),
                new EnumDisplay<SubType>(SubType.SMG, "SMG"),
                new EnumDisplay<SubType>(SubType.MachineGun, "Machine Gun"),
                new EnumDisplay<SubType>(SubType.Sniper, "Sniper"),
                new EnumDisplay<SubType>(SubType.TrainingSimulatorGrey, "Training Simulator 1"),
                new EnumDisplay<SubType>(SubType.TrainingSimulatorWhite, "Training Simulator 2")
            };
            // The insert and remove subscriptions live for the whole view model and are removed in
            // Dispose.
            _eventHub = Container.GetObject<IEventHub>();
            _eventHub.Subscribe<ClientMagazineInserted>(OnClientMagazineInserted);
            _eventHub.Subscribe<ClientMagazineRemoved>(OnClientMagazineRemoved);
            // Only these two capacities can be selected; SetCapacity turns any other reported
            // value into null.
            AvaialbleMagazineCapacities = new int[] { 30, 150 };
        }

        public int[] AvaialbleMagazineCapacities
        {
            get { return GetValue(() => AvaialbleMagazineCapacities); }
            set { SetValue(() => AvaialbleMagazineCapacities, value); }
        }

        public ObservableCollection<EnumDisplay<SubType>> AvailableSubTypes
        {
            get { return GetValue(() => AvailableSubTypes); }
            set { SetValue(() => AvailableSubTypes, value); }
        }

        public bool CanAdjustMagazineCapacity
        {
            get { return GetValue(() => CanAdjustMagazineCapacity); }
            set { SetValue(() => CanAdjustMagazineCapacity, value); }
        }

        public override bool CanRefresh
        {
            // False while either the sub type or the capacity exchange is in flight, since each
            // marks its status Unknown until its Send method records the result.
            get { return SubTypeSettingStatus != SettingStatus.Unknown && CurrentSettingStatus != SettingStatus.Unknown; }
        }

        public bool HasMagazine
        {
            get { return GetValue(() => HasMagazine); }
            set { SetValue(() => HasMagazine, value); }
        }

        public string MagazineStatus
        {
            get { return GetValue(() => MagazineStatus); }
            set { SetValue(() => MagazineStatus, value); }
        }

        public int? SelectedMagazineCapacity
        {
            get { return GetValue(() => SelectedMagazineCapacity); }
            set
            {
                // Setting the value also queues a write to the device, unless CurrentSettingStatus
                // is Unknown, which is how SetCapacity stores a device value without echoing it
                // back.
                SetValue(() => SelectedMagazineCapacity, value);
                SaveMagazineCapacty();
            }
        }

        public SubType SelectedSubType
        {
            get { return GetValue(() => SelectedSubType); }
            set
            {
                // SelectedSubTypeWarning is computed from this value, so it is passed along with
                // the change. The following save is skipped while SubTypeSettingStatus is Unknown,
                // as during a load.
                SetValue(() => SelectedSubType, value, () => SelectedSubTypeWarning);
                SaveSubType();
            }
        }

        public string SelectedSubTypeWarning
        {
            get
            {
                // Only the two training simulator sub types return a warning; every other sub type
                // yields null.
                if (SelectedSubType == SubType.TrainingSimulatorGrey || SelectedSubType == SubType.TrainingSimulatorWhite)
                {
                    return DisplayResources.TISubTypeWarning;
                }
                return null;
            }
        }

        public SettingStatus SubTypeSettingStatus
        {
            get { return GetValue(() => SubTypeSettingStatus); }
            set { SetValue(() => SubTypeSettingStatus, value); }
        }

        /// <summary>
        /// Same rule as CanRefresh: no reset while a sub type or capacity exchange is pending.
        /// </summary>
        protected override bool CanResetDevice()
        {
            return SubTypeSettingStatus != SettingStatus.Unknown && CurrentSettingStatus != SettingStatus.Unknown;
        }

        /// <summary>
        /// Last step of a refresh. The message text relies on CanAdjustMagazineCapacity as last set
        /// by an insert event, because this response does not carry it.
        /// </summary>
        void OnClientRequestCapacityResponse(ClientRequestCO2CapacityResponse obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            HasMagazine = obj.HasMagazine;
            if (HasMagazine)
            {
                MagazineStatus = CanAdjustMagazineCapacity ? string.Empty : DisplayResources.MagazineNotSupported;
                SetCapacity(obj.CO2Capacity);
            }
            else
            {
                MagazineStatus = DisplayResources.NoMagazineInserted;
            }
            // Releases SendMagazineCapacityRequest, which then records Success instead of timing
            // out after one second.
            _requestCapacityAutoResetEvent.Set();
        }

        protected override void RefreshDevice()
        {
            // USB setup is sent before the status request, and only on the first refresh after
            // construction or reset.
            SetUsbOperation();
            LoadSubType();
        }

        protected override void ResetDevice()
        {
            // Both statuses go Unknown first so refresh, reset and saves are blocked until the
            // reset sequence finishes.
            SubTypeSettingStatus = SettingStatus.Unknown;
            CurrentSettingStatus = SettingStatus.Unknown;
            SetMessageFactory();
            // The erase command and its wait run on a pool thread, so the up to three second wait
            // does not block the caller.
            ThreadPool.QueueUserWorkItem(x => EventHubBinder<ClientAcknowledgeConsoleDeviceRestartComplete>.Bind(SendResetDevice, OnClientAcknowledgeConsoleDeviceRestartComplete));
            RelayCommand.FireCanExecuteChanged();
        }

        void LoadMagazineCapacity()
        {
            CurrentSettingStatus = SettingStatus.Unknown;
            SetMessageFactory();
            ThreadPool.QueueUserWorkItem(s => EventHubBinder<ClientRequestCO2CapacityResponse>.Bind(SendMagazineCapacityRequest, OnClientRequestCapacityResponse));
        }

        void LoadSubType()
        {
            SubTypeSettingStatus = SettingStatus.Unknown;
            SetMessageFactory();
            // Starts the refresh chain; OnClientStatusResponse continues it with the sub type
            // request.
            ThreadPool.QueueUserWorkItem(x => EventHubBinder<ClientStatusResponse>.Bind(SendClientStatusRequest, OnClientStatusResponse));
        }

        protected override void OnClientStatusResponse(ClientStatusResponse obj)
        {
            base.OnClientStatusResponse(obj);
            // Queues the sub type request only after the base class has handled the status
            // response, keeping the three reads in sequence.
            ThreadPool.QueueUserWorkItem(s => EventHubBinder<ClientRequestDeviceSubTypeResponse>.Bind(SendLoadSubTypeRequest, OnClientRequestDeviceSubTypeResponse));
        }

        /// <summary>
        /// After the restart acknowledgement, this lets SendResetDevice finish and then waits a
        /// second before rerunning USB setup and a full refresh.
        /// </summary>
        void OnClientAcknowledgeConsoleDeviceRestartComplete(ClientAcknowledgeConsoleDeviceRestartComplete obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            _resetAutoResetEvent.Set();
            Thread.Sleep(1000);
            // The restarted device needs the USB setup commands again, so the flag is cleared
            // before RefreshDevice runs.
            _isUsbOperationSet = false;
            RefreshDevice();
        }

        void OnClientMagazineInserted(ClientMagazineInserted obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            // The insert event carries whether capacity can be adjusted; when it cannot, a "not
            // supported" message is shown.
            CanAdjustMagazineCapacity = obj.CanAdjustMagazineCapacity;
            MagazineStatus = CanAdjustMagazineCapacity ? string.Empty : DisplayResources.MagazineNotSupported;
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            // SetCapacity stores the inserted magazine's value without writing it back, and leaves
            // CurrentSettingStatus at Success.
            SetCapacity(obj.CO2Capacity);
            HasMagazine = true;
            RelayCommand.FireCanExecuteChanged();
        }

        void OnClientMagazineRemoved(ClientMagazineRemoved obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            CanAdjustMagazineCapacity = false;
            MagazineStatus = DisplayResources.NoMagazineInserted;
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            // A capacity read or write that is still pending cannot succeed without a magazine, so
            // it is marked Failure rather than left Unknown, which would keep refresh and reset
            // disabled.
            if (CurrentSettingStatus == SettingStatus.Unknown)
            {
                CurrentSettingStatus = SettingStatus.Failure;
            }

            HasMagazine = false;
            RelayCommand.FireCanExecuteChanged();
        }

        void OnClientRequestDeviceSubTypeResponse(ClientRequestDeviceSubTypeResponse obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            // Marking the status Unknown before assigning SelectedSubType makes its setter skip
            // SaveSubType, so the value just read is not written back to the device.
            SubTypeSettingStatus = SettingStatus.Unknown;
            SelectedSubType = obj.SubType;
            // Releases SendLoadSubTypeRequest, which then sets SubTypeSettingStatus to Success.
            _requestSubTypeAutoResetEvent.Set();
            // Capacity is read only after the sub type arrives, as the last read of the refresh
            // chain.
            LoadMagazineCapacity();
            MagazineStatus = HasMagazine ? string.Empty : DisplayResources.NoMagazineInserted;
        }

        void OnClientWriteCapacityResponse(ClientWriteCO2CapacityResponse obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            _writeCapacityAutoResetEvent.Set();
        }

        void OnClientWriteDeviceSubTypeResponse(ClientWriteDeviceSubTypeResponse obj)
        {
            if (!IsComPortMatch(obj.ComPort))
            {
                return;
            }

            _writeSubTypeAutoResetEvent.Set();
        }

        void SaveMagazineCapacty()
        {
            // Unknown here means a capacity exchange is pending or SetCapacity is storing a device
            // value; in both cases no write is sent.
            if (CurrentSettingStatus == SettingStatus.Unknown)
            {
                return;
            }

            CurrentSettingStatus = SettingStatus.Unknown;
            SetMessageFactory();
            ThreadPool.QueueUserWorkItem(s => EventHubBinder<ClientWriteCO2CapacityResponse>.Bind(SendWriteMagazineCapacityMessage, OnClientWriteCapacityResponse));
        }

        void SaveSubType()
        {
            // Skips the write while a sub type exchange is pending or a loaded value is being
            // stored.
            if (SubTypeSettingStatus == SettingStatus.Unknown)
            {
                return;
            }

            SubTypeSettingStatus = SettingStatus.Unknown;
            SetMessageFactory();
            ThreadPool.QueueUserWorkItem(s => EventHubBinder<ClientWriteDeviceSubTypeResponse>.Bind(SendWriteSubTypeRequest, OnClientWriteDeviceSubTypeResponse));
            RelayCommand.FireCanExecuteChanged();
        }

        void SendLoadSubTypeRequest()
        {
            new ServerRequestDeviceSubType(SerialPortCommunicator, "DEVICE_SUB").Send();
            // Waits up to two seconds for OnClientRequestDeviceSubTypeResponse; if none arrives,
            // the status becomes Failure.
            SubTypeSettingStatus = _requestSubTypeAutoResetEvent.WaitOne(2000) ? SettingStatus.Success : SettingStatus.Failure;
            RelayCommand.FireCanExecuteChanged();
        }

        void SendMagazineCapacityRequest()
        {
            new ServerRequestCO2Capacity(SerialPortCommunicator).Send();
            CurrentSettingStatus = _requestCapacityAutoResetEvent.WaitOne(1000) ? SettingStatus.Success : SettingStatus.Failure;
            RelayCommand.FireCanExecuteChanged();
        }

        void SendResetDevice()
        {
            new ServerEraseDeviceSettings(SerialPortCommunicator, DeviceType).Send();
            // On success the status stays Unknown rather than Success, because the restart handler
            // follows with a refresh that reloads the sub type and sets it again.
            SubTypeSettingStatus = _resetAutoResetEvent.WaitOne(3000) ? SettingStatus.Unknown : SettingStatus.Failure;
            RelayCommand.FireCanExecuteChanged();
        }

        void SendWriteMagazineCapacityMessage()
        {
            // With no selection, nothing is sent and no status is recorded.
            if (!SelectedMagazineCapacity.HasValue)
            {
                return;
            }

            new ServerWriteCO2Capacity(SerialPortCommunicator, SelectedMagazineCapacity.Value).Send();
            // Waits up to one second for the write acknowledgement from
            // OnClientWriteCapacityResponse.
            CurrentSettingStatus = _writeCapacityAutoResetEvent.WaitOne(1000) ? SettingStatus.Success : SettingStatus.Failure;
            RelayCommand.FireCanExecuteChanged();
        }

        void SendWriteSubTypeRequest()
        {
            new ServerWriteDeviceSubType(SerialPortCommunicator, SelectedSubType, "DEVICE_SUB").Send();
            // Sends the current SelectedSubType and waits up to one second for
            // OnClientWriteDeviceSubTypeResponse.
            SubTypeSettingStatus = _writeSubTypeAutoResetEvent.WaitOne(1000) ? SettingStatus.Success : SettingStatus.Failure;
            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Stores a capacity reported by the device. For example, 150 is kept, while 60 is not in
        /// {30, 150} and becomes null. Setting CurrentSettingStatus to Unknown first makes the
        /// property setter skip the write; Success is then restored.
        /// </summary>
        void SetCapacity(int? capacity)
        {
            CurrentSettingStatus = SettingStatus.Unknown;
            if (capacity.HasValue && !AvaialbleMagazineCapacities.Contains(capacity.Value))
            {
                capacity = null;
            }
            SelectedMagazineCapacity = capacity;
            CurrentSettingStatus = SettingStatus.Success;
        }

        void SetMessageFactory()
        {
            // Runs before every request so that replies on this device's COM port are built by the
            // host settings message factory.
            SerialPortCommunicator.ChangeMessageFactory(new HostDeviceSettingsMessageFactory(DeviceInformation.ComPort, SerialPortCommunicator));
        }

        void SetUsbOperation()
        {
            if (_isUsbOperationSet)
            {
                return;
            }
            // Three setup commands, each followed by a short pause (100, 100 and 300 milliseconds)
            // before the next is sent.
            new ServerSetUsbOperation(SerialPortCommunicator, true).Send(); Thread.Sleep(100);
            new ServerSetMagazineDebug(SerialPortCommunicator, true).Send(); Thread.Sleep(100);
            new ServerReset(SerialPortCommunicator, SoftwareState.Application).Send(); Thread.Sleep(300);
            _isUsbOperationSet = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The lock and the Disposed check make a second Dispose call return at once, so the
            // subscriptions are removed and the events disposed only once.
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
                    _requestCapacityAutoResetEvent.Dispose();
                    _resetAutoResetEvent.Dispose();
                    _requestSubTypeAutoResetEvent.Dispose();
                    _writeCapacityAutoResetEvent.Dispose();
                    _writeSubTypeAutoResetEvent.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
