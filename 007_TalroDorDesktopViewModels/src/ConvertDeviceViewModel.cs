/*
 * Drives a dialog that converts a connected USB device between two device types once the server
 * allows it. Launch asks the web API for the current conversion request and shows either a
 * send-request or a convert option. SendRequest submits a new request. ConvertDevice runs the
 * conversion on a thread-pool thread through an updater object, whose progress and completion
 * events feed the bound display properties. On completion the conversion is logged to the server
 * and the new device information is published on the event hub, while the shared _isUpdating flag
 * blocks Cancel and a second conversion during the run.
 */
#region  - Using Directives -
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Web.Data.Client;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
#endregion

namespace TalroDor.Desktop.ViewModels
{
    public class ConvertDeviceViewModel : BaseViewModel<ConvertDeviceViewModel>
    {
        private readonly IEventHub _eventHub;
        private readonly ISerialPortCommunicator _serialPortCommunicator;
        private readonly IWebApiService _webApiService;
        /// <summary>
        /// Toggled from outside through Enable and Disable; it is one of the three conditions
        /// CanLaunch checks.
        /// </summary>
        private bool _isEnabled;
        /// <summary>
        /// True from the moment ConvertDevice starts until UpdateComplete reports that updating has
        /// stopped; CanCancel and CanConvertDevice both return its negation.
        /// </summary>
        private bool _isUpdating;
        /// <summary>
        /// Created for each conversion by InitUpdateUsbDevice and torn down by
        /// DestroyUpdateUsbDevice when the update completes.
        /// </summary>
        private UpdateUsbDevice _updateUsbDevice;
        /// <summary>
        /// Set only through UpdateZigbeeAddress and null until then; it goes into both the
        /// conversion log message and the published device-changed event.
        /// </summary>
        private string _zigbeeAddress;
        #region Constructors
        /// <summary>
        /// Resolves the web API service and the event hub from Container, then forwards to the full
        /// constructor.
        /// </summary>
        public ConvertDeviceViewModel(DeviceType fromDeviceType, IDeviceSoftwareInformation deviceSoftwareInformation, ISerialPortCommunicator serialPortCommunicator) : this(Container.GetObject<IWebApiService>(), fromDeviceType, deviceSoftwareInformation, serialPortCommunicator, Container.GetObject<IEventHub>())
        { }

        public ConvertDeviceViewModel(IWebApiService webApiService, DeviceType fromDeviceType, IDeviceSoftwareInformation deviceSoftwareInformation, ISerialPortCommunicator serialPortCommunicator, IEventHub eventHub)
        {
            _webApiService = webApiService;
            ConvertFromDeviceType = fromDeviceType;
            DeviceInformation = deviceSoftwareInformation;
            _serialPortCommunicator = serialPortCommunicator;
            _eventHub = eventHub;
            _isEnabled = true;
            // Only a pair of Xg1000FirearmInterface and EquinoxETP is convertible, because
            // ConvertToDeviceType maps every other source to Undefined. The flag is assigned only
            // here, so later changes to ConvertFromDeviceType leave it as it was.
            IsConvertable = ConvertFromDeviceType == DeviceType.Xg1000FirearmInterface && ConvertToDeviceType == DeviceType.EquinoxETP ||
                            ConvertFromDeviceType == DeviceType.EquinoxETP && ConvertToDeviceType == DeviceType.Xg1000FirearmInterface;

            // Each RelayCommand pairs an action with its CanExecute check.
            // RelayCommand.FireCanExecuteChanged is called after state changes so that bound
            // controls re-query these checks.
            CancelCommand = new RelayCommand(Cancel, CanCancel);
            SendRequestCommand = new RelayCommand(SendRequest, CanSendRequest);
            LaunchCommand = new RelayCommand(Launch, CanLaunch);
            ConvertDeviceCommand = new RelayCommand(ConvertDevice, CanConvertDevice);
        }
        #endregion

        #region Properties
        public ICommand CancelCommand
        {
            get { return GetValue(c => CancelCommand); }
            set { SetValue(c => c.CancelCommand, value); }
        }

        public ICommand ConvertDeviceCommand
        {
            get { return GetValue(c => ConvertDeviceCommand); }
            set { SetValue(c => c.ConvertDeviceCommand, value); }
        }

        public DeviceType ConvertFromDeviceType
        {
            get { return GetValue(c => c.ConvertFromDeviceType); }
            // The setter also names ConvertToDeviceType and DisplayLaunchButton, the two
            // properties computed from this value, along with the new value.
            set { SetValue(c => c.ConvertFromDeviceType, value, c => c.ConvertToDeviceType, c => c.DisplayLaunchButton); }
        }

        public DeviceType ConvertToDeviceType
        {
            get
            {
                // Maps the source type to its counterpart: Xg1000FirearmInterface gives
                // EquinoxETP, EquinoxETP gives Xg1000FirearmInterface, and anything else gives
                // Undefined.
                if (ConvertFromDeviceType == DeviceType.Xg1000FirearmInterface)
                    return DeviceType.EquinoxETP;

                return ConvertFromDeviceType == DeviceType.EquinoxETP ? DeviceType.Xg1000FirearmInterface : DeviceType.Undefined;
            }
        }

        public double CurrentProgress
        {
            get { return GetValue(c => CurrentProgress); }
            set { SetValue(c => c.CurrentProgress, value); }
        }

        public IDeviceSoftwareInformation DeviceInformation
        {
            get { return GetValue(c => c.DeviceInformation); }
            set { SetValue(c => c.DeviceInformation, value); }
        }

        public string DisplayCancel
        {
            get { return GetValue(c => DisplayCancel); }
            set { SetValue(c => c.DisplayCancel, value); }
        }

        public string DisplayFileProgressText
        {
            get { return GetValue(c => DisplayFileProgressText); }
            set { SetValue(c => c.DisplayFileProgressText, value); }
        }

        /// <summary>
        /// Computed on every read from the target type's name, so it follows ConvertFromDeviceType.
        /// For an unconvertible source it formats the name of Undefined.
        /// </summary>
        public string DisplayLaunchButton => DisplayResources.ConvertToFormat.FormatWith(ConvertToDeviceType.ToName());

        public string DisplayRequestComments
        {
            get { return GetValue(c => DisplayRequestComments); }
            set { SetValue(c => c.DisplayRequestComments, value); }
        }

        public string DisplayStatusText
        {
            get { return GetValue(c => DisplayStatusText); }
            set { SetValue(c => c.DisplayStatusText, value); }
        }

        public bool IsConvertable
        {
            get { return GetValue(c => IsConvertable); }
            set { SetValue(c => c.IsConvertable, value); }
        }

        public bool IsConvertDeviceLaunched
        {
            get { return GetValue(c => IsConvertDeviceLaunched); }
            set { SetValue(c => c.IsConvertDeviceLaunched, value); }
        }

        public bool IsConvertDeviceVisible
        {
            get { return GetValue(c => IsConvertDeviceVisible); }
            set { SetValue(c => c.IsConvertDeviceVisible, value); }
        }

        public bool IsSendRequestEnabled
        {
            get { return GetValue(c => IsSendRequestEnabled); }
            set { SetValue(c => c.IsSendRequestEnabled, value); }
        }

        public bool IsSendRequestVisible
        {
            get { return GetValue(c => IsSendRequestVisible); }
            set { SetValue(c => c.IsSendRequestVisible, value); }
        }

        public ICommand LaunchCommand
        {
            get { return GetValue(c => LaunchCommand); }
            set { SetValue(c => c.LaunchCommand, value); }
        }

        public ICommand SendRequestCommand
        {
            get { return GetValue(c => SendRequestCommand); }
            set { SetValue(c => c.SendRequestCommand, value); }
        }

        #endregion
  
        #region Public Methods
        /// <summary>
        /// Only flips _isEnabled; the launch button reflects the change the next time CanExecute is
        /// re-queried.
        /// </summary>
        public void Disable()
        {
            _isEnabled = false;
        }

        public void Enable()
        {
            _isEnabled = true;
        }

        public void UpdateZigbeeAddress(string value)
        {
            _zigbeeAddress = value;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Turns the server's request status into status text. For example, Approved with 2
        /// conversions remaining formats ConversionAvailableX with 2. Any status other than the
        /// five listed throws ArgumentOutOfRangeException.
        /// </summary>
        private static string GetDisplayRequestMessageFromResponse(TalroDor.Web.Data.TransferModels.ConvertDeviceResponse convertDeviceResponse)
        {
            var convertDeviceRequestStatus = convertDeviceResponse.ConvertDeviceRequestStatus;

            switch (convertDeviceRequestStatus)
            {
                case TalroDor.Web.FrostyApi.Data.Common.Enums.ConvertDeviceRequestStatus.PendingApproval:
                    return DisplayResources.ConvertDeviceRequestIsPending;

                case TalroDor.Web.FrostyApi.Data.Common.Enums.ConvertDeviceRequestStatus.Approved:
                    return DisplayResources.ConversionAvailableX.FormatWith(convertDeviceResponse.NumberOfConversionsRemaining);

                case TalroDor.Web.FrostyApi.Data.Common.Enums.ConvertDeviceRequestStatus.Denied:
                    return DisplayResources.ConvertDeviceRequestDenied;

                case TalroDor.Web.FrostyApi.Data.Common.Enums.ConvertDeviceRequestStatus.Complete:
                    return DisplayResources.ConvertDeviceRequestCompleted;

                case TalroDor.Web.FrostyApi.Data.Common.Enums.ConvertDeviceRequestStatus.NotFound:
                    return DisplayResources.CovnertDeviceRequestNotFound;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void _updateUsbDevice_UpdateComplete(object sender, UpdateCompleteEventArgs e)
        {
            _isUpdating = e.IsUpdating;

            // While the event still reports IsUpdating, only the flag is recorded; the completion
            // steps below run once updating has stopped.
            if (_isUpdating)
                return;

            CurrentProgress = 1.0;
            // Detaches both handlers and disposes the updater, so it raises nothing further into
            // this view model.
            DestroyUpdateUsbDevice();
            // Must come before UpdateDeviceInformation. GetConvertDeviceMessage reads the from and
            // to types synchronously before its first await, so the log records the pre-conversion
            // pair, for example Xg1000FirearmInterface to EquinoxETP.
            SendLogConversionMessage();
            DisplayCancel = DisplayResources.Done;
            // Device information is replaced before the event is built, so the published event
            // carries the converted device. The new DeviceType also becomes ConvertFromDeviceType,
            // which swaps the target for any later conversion.
            UpdateDeviceInformation(e.DeviceInformation);
            FireArmoryDeviceChangedEventArgs();
            RelayCommand.FireCanExecuteChanged();
        }

        private void _updateUsbDevice_UpdateProgressChanged(object sender, UpdateProgressChangedEventArgs e)
        {
            CurrentProgress = e.UpdateProgressPercent;
            // Shows update counts through XofXUpdates; for example, update 3 of 5 passes 3 and 5.
            DisplayFileProgressText = DisplayResources.XofXUpdates.FormatWith(e.CurrentUpdateCount, e.TotalUpdateCount);
        }
        
        #region CanExecute and Command Functions
        private bool CanCancel(object parameter)
        {
            return !_isUpdating;
        }

        private void Cancel(object obj)
        {
            // Only hides the dialog; CanCancel keeps this disabled while a conversion is running.
            IsConvertDeviceLaunched = false;
        }

        private bool CanConvertDevice(object parameter)
        {
            return !_isUpdating;
        }

        private bool CanLaunch(object arg)
        {
            // Requires a convertible pair, stored login credentials on the web API service, and no
            // Disable call since the last Enable or since construction.
            var result = (IsConvertable && _webApiService.HasLoginCredentials && _isEnabled);

            return result;
        }

        private bool CanSendRequest(object parameter)
        {
            // Mirrors IsSendRequestEnabled, which Launch and SendRequest set.
            return IsSendRequestEnabled;
        }

        private void ConvertDevice(object obj)
        {
            // The flag is set before the worker is queued. That way CanCancel and CanConvertDevice
            // already return false when FireCanExecuteChanged runs below.
            _isUpdating = true;
            DisplayStatusText = DisplayResources.ConvertingDeviceMessage;
            InitUpdateUsbDevice();
            // Results come back only through the UpdateProgressChanged and UpdateComplete handlers
            // that InitUpdateUsbDevice attached.
            ThreadPool.QueueUserWorkItem(x => _updateUsbDevice.Convert(ConvertToDeviceType));
            RelayCommand.FireCanExecuteChanged();
        }
        #endregion
        private void DestroyUpdateUsbDevice()
        {
            // Does nothing when no updater has been created yet.
            if (_updateUsbDevice == null)
                return;

            _updateUsbDevice.UpdateComplete -= _updateUsbDevice_UpdateComplete;
            _updateUsbDevice.UpdateProgressChanged -= _updateUsbDevice_UpdateProgressChanged;
            _updateUsbDevice.Dispose();
        }

        private void FireArmoryDeviceChangedEventArgs()
        {
            // The event carries this view model as sender, the ZigBee address set through
            // UpdateZigbeeAddress, and the current DeviceInformation.
            var eventArgs = new ArmoryDeviceChangedEventArgs.Builder(this)
                                                            .SetRawZigbeeAddress(_zigbeeAddress)
                                                            .SetDeviceInformation(DeviceInformation)
                                                            .Build();
            _eventHub.Publish(eventArgs);
        }

        private TalroDor.Web.Data.TransferModels.ConvertDeviceMessage GetConvertDeviceMessage()
        {
            var convertDeviceMessage = new TalroDor.Web.Data.TransferModels.ConvertDeviceMessage
            {
                FromDeviceType = ConvertFromDeviceType,
                ToDeviceType = ConvertToDeviceType,
                ZigbeeAddress = _zigbeeAddress
            };

            return convertDeviceMessage;
        }

        private void InitUpdateUsbDevice()
        {
            // Builds the serial stack for the device that DeviceInformation currently describes.
            // Handlers are attached here so they are in place before ConvertDevice queues the
            // work.
            var updateDeviceMessageFactory = new UpdateDeviceMessageFactory(_serialPortCommunicator.ComPort);
            var serialPortService = new SerialPortService(_serialPortCommunicator, DeviceInformation.DeviceType, updateDeviceMessageFactory);
            _updateUsbDevice = new UpdateStandardUsbDevice(DeviceInformation, _serialPortCommunicator, serialPortService);
            _updateUsbDevice.UpdateComplete += _updateUsbDevice_UpdateComplete;
            _updateUsbDevice.UpdateProgressChanged += _updateUsbDevice_UpdateProgressChanged;
        }

        private async void Launch(object obj)
        {
            // The reset shows the dialog in its waiting state before the server call; one response
            // then decides the layout.
            ResetToDefault();
            var convertDeviceResponse = await _webApiService.GetConvertDeviceRequest();
            DisplayStatusText = GetDisplayRequestMessageFromResponse(convertDeviceResponse);
            // Approved shows Convert and hides Send Request. PendingApproval shows Send Request
            // but disabled. Denied, Complete or NotFound show it enabled, so a new request can be
            // sent.
            IsConvertDeviceVisible = convertDeviceResponse.ConvertDeviceRequestStatus == TalroDor.Web.FrostyApi.Data.Common.Enums.ConvertDeviceRequestStatus.Approved;
            IsSendRequestVisible = !IsConvertDeviceVisible;
            IsSendRequestEnabled = convertDeviceResponse.ConvertDeviceRequestStatus != TalroDor.Web.FrostyApi.Data.Common.Enums.ConvertDeviceRequestStatus.Approved && convertDeviceResponse.ConvertDeviceRequestStatus != TalroDor.Web.FrostyApi.Data.Common.Enums.ConvertDeviceRequestStatus.PendingApproval;
            // A null or empty server message becomes an empty string.
            DisplayRequestComments = string.IsNullOrEmpty(convertDeviceResponse.Message) ? string.Empty : convertDeviceResponse.Message;
            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// async void, so UpdateComplete does not wait for the server; the response message
        /// replaces the status text whenever it arrives.
        /// </summary>
        private async void SendLogConversionMessage()
        {
            var convertDeviceMessage = GetConvertDeviceMessage();
            var convertDeviceResponse = await _webApiService.LogConversion(convertDeviceMessage);
            DisplayStatusText = convertDeviceResponse.Message;
        }

        private async void SendRequest(object obj)
        {
            // Disabled before the call and not re-enabled afterwards, whether or not the server
            // accepted the request.
            IsSendRequestEnabled = false;
            DisplayStatusText = DisplayResources.Processing;
            var convertDeviceResponse = await _webApiService.SendConvertDeviceRequest();
            // Success shows a fixed confirmation; failure shows the server's own message.
            DisplayStatusText = convertDeviceResponse.Success ? DisplayResources.ConvertDeviceRequestConfirmSubmitted : convertDeviceResponse.Message;
            DisplayCancel = DisplayResources.Done;
        }

        private void ResetToDefault()
        {
            // Puts every display field into its waiting state; Send Request stays visible but
            // disabled until Launch sets it from the reply.
            IsConvertDeviceLaunched = true;
            DisplayStatusText = DisplayResources.RequestingDetailsFromServer;
            IsSendRequestVisible = true;
            IsSendRequestEnabled = false;
            IsConvertDeviceVisible = false;
            DisplayCancel = DisplayResources.Cancel;
            DisplayRequestComments = string.Empty;
            DisplayFileProgressText = string.Empty;
        }

        private void UpdateDeviceInformation(IDeviceSoftwareInformation deviceInformation)
        {
            DeviceInformation = deviceInformation;
            // Assigns through the setter that also names ConvertToDeviceType and
            // DisplayLaunchButton.
            ConvertFromDeviceType = deviceInformation.DeviceType;
        }
        #endregion
    }
}
