/*
 * Runs a connected device's conversion between the ArmoryCrateSe and Pm75S types. Launch asks the
 * web API for the state of the conversion request and then shows either a send-request option or a
 * convert option. ConvertDevice starts an UpdateStandardUsbDevice conversion on a thread-pool
 * thread, and that updater's progress and completion events drive the progress properties. When
 * the conversion finishes, the updater is detached and disposed, the conversion is logged to the
 * server, the device information is refreshed and a device-changed message is published on the
 * event hub. The _isUpdating flag blocks the Cancel and Convert commands while a conversion is
 * running.
 */
using System;
using System.Threading;
using System.Windows.Input;
using TalroDor.Common.Extensions;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
	public class ConvertDeviceViewModel : BaseViewModel<ConvertDeviceViewModel>
	{
		#region Constructors 
		/// <summary>
		/// Resolves the web API service and the event hub from Container, then passes them to the
		/// full constructor.
		/// </summary>
		public ConvertDeviceViewModel(DeviceType fromDeviceType, IDeviceSoftwareInformation deviceSoftwareInformation,ISerialPortCommunicator serialPortCommunicator,ICommand loginCommand) : this(Container.GetObject<IWebApiService>(), fromDeviceType, deviceSoftwareInformation, serialPortCommunicator, loginCommand, Container.GetObject<IEventHub>())
		{
			
		}
		public ConvertDeviceViewModel(IWebApiService webApiService,DeviceType fromDeviceType, IDeviceSoftwareInformation deviceSoftwareInformation, ISerialPortCommunicator serialPortCommunicator, ICommand loginCommand, IEventHub eventHub)
		{
			_webApiService = webApiService;
			ConvertFromDeviceType = fromDeviceType;
			DeviceInformation = deviceSoftwareInformation;
			_serialPortCommunicator = serialPortCommunicator;
			_loginCommand = loginCommand;
			_eventHub = eventHub;
			_isEnabled = true;
			// Computed once, here only: since ConvertToDeviceType is derived from
			// ConvertFromDeviceType, this is true exactly when the starting type is ArmoryCrateSe
			// or Pm75S.
			IsConvertable = (ConvertFromDeviceType == DeviceType.ArmoryCrateSe && ConvertToDeviceType == DeviceType.Pm75S)||(ConvertFromDeviceType == DeviceType.Pm75S && ConvertToDeviceType == DeviceType.ArmoryCrateSe);

			// Each command pairs an action with a predicate, and the predicates are re-queried
			// through RelayCommand.FireCanExecuteChanged after the state changes.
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
			get
			{
				return GetValue(c => c.ConvertFromDeviceType);
			}
			set
			{
				// Also names ConvertToDeviceType and DisplayLaunchButton, which are computed from
				// this value and store nothing of their own.
				SetValue(c => c.ConvertFromDeviceType, value, c => c.ConvertToDeviceType, c => c.DisplayLaunchButton);
			}
		}
		/// <summary>
		/// ArmoryCrateSe maps to Pm75S and Pm75S maps back; every other type gives DeviceNotFound.
		/// </summary>
		public DeviceType ConvertToDeviceType
		{
			get
			{
				if (ConvertFromDeviceType == DeviceType.ArmoryCrateSe) return DeviceType.Pm75S;
				return ConvertFromDeviceType == DeviceType.Pm75S ? DeviceType.ArmoryCrateSe : DeviceType.DeviceNotFound;
			}
		}
		public double CurrentProgress
		{
			get { return GetValue(c => CurrentProgress); }
			set { SetValue(c => c.CurrentProgress, value); }
		}
		public IDeviceSoftwareInformation DeviceInformation
		{
			get
			{
				return GetValue(c => c.DeviceInformation);
			}
			set
			{
				SetValue(c => c.DeviceInformation, value);
			}
		}
		public string DisplayCancel
		{
			get
			{
				return GetValue(c => DisplayCancel);
			}
			set
			{
				SetValue(c => c.DisplayCancel, value);
			}
		}
		public string DisplayFileProgressText
		{
			get
			{
				return GetValue(c => DisplayFileProgressText);
			}
			set
			{
				SetValue(c => c.DisplayFileProgressText, value);
			}
		}
		public string DisplayLaunchButton
		{
			get
			{
				// For example, starting from Pm75S, the text is ConvertToFormat filled with
				// ArmoryCrateSe's name.
				return DisplayResources.ConvertToFormat.FormatWith(ConvertToDeviceType.ToName());
			}
		}
		public string DisplayRequestComments
		{
			get
			{
				return GetValue(c => DisplayRequestComments);
			}
			set
			{
				SetValue(c => c.DisplayRequestComments, value);
			}
		}
		public string DisplayStatusText
		{
			get
			{
				return GetValue(c => DisplayStatusText);
			}
			set
			{
				SetValue(c => c.DisplayStatusText, value);
			}
		}
		public bool IsConvertable
		{
			get
			{
				return GetValue(c => IsConvertable);
			}
			set
			{
				SetValue(c => c.IsConvertable, value);
			}
		}

		public bool IsConvertDeviceLaunched
		{
			get
			{
				return GetValue(c => IsConvertDeviceLaunched);
			}
			set
			{
				SetValue(c => c.IsConvertDeviceLaunched, value);
			}
		}

		public bool IsConvertDeviceVisible
		{
			get
			{
				return GetValue(c => IsConvertDeviceVisible);
			}
			set
			{
				SetValue(c => c.IsConvertDeviceVisible, value);
			}
		}
		public bool IsSendRequestEnabled
		{
			get
			{
				return GetValue(c => IsSendRequestEnabled);
			}
			set
			{
				SetValue(c => c.IsSendRequestEnabled, value);
			}
		}
		public bool IsSendRequestVisible
		{
			get
			{
				return GetValue(c => IsSendRequestVisible);
			}
			set
			{
				SetValue(c => c.IsSendRequestVisible, value);
			}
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

		#region Methods 
		/// <summary>
		/// _isEnabled is read only by CanLaunch, and neither Disable nor Enable raises
		/// CanExecuteChanged.
		/// </summary>
		public void Disable()
		{
			_isEnabled = false;
		}

		public void Enable()
		{
			_isEnabled = true;
		}

		/// <summary>
		/// The address goes into the logged conversion message and the published device-changed
		/// message; it stays null if this is never called.
		/// </summary>
		public void UpdateZigbeeAddress(string value)
		{
			_zigbeeAddress = value;
		}
		/// <summary>
		/// Turns the server's request status into status text, with Approved also showing the
		/// remaining conversion count; any other status throws ArgumentOutOfRangeException.
		/// </summary>
		private static string GetDisplayRequestMessageFromResponse(ConvertDeviceResponse convertDeviceResponse)
		{
			switch (convertDeviceResponse.ConvertDeviceRequestStatus)
			{
				case ConvertDeviceRequestStatus.PendingApproval:
					return DisplayResources.ConvertDeviceRequestIsPending;

				case ConvertDeviceRequestStatus.Approved:
					return DisplayResources.ConversionAvailableX.FormatWith(convertDeviceResponse.NumberOfConversionsRemaining);

				case ConvertDeviceRequestStatus.Denied:
					return DisplayResources.ConvertDeviceRequestDenied;

				case ConvertDeviceRequestStatus.Complete:
					return DisplayResources.ConvertDeviceRequestCompleted;

				case ConvertDeviceRequestStatus.NotFound:
					return DisplayResources.CovnertDeviceRequestNotFound;
			}
			throw new ArgumentOutOfRangeException();
		}
		/// <summary>
		/// While IsUpdating is true, only the flag is recorded. Device information is refreshed
		/// before publishing, so the message carries the converted device.
		/// </summary>
		private void _updateUsbDevice_UpdateComplete(object sender, PelbeNo.IO.Ports.UsbDevice.EventArguments.UpdateCompleteEventArgs e)
		{
			_isUpdating = e.IsUpdating;
			if (_isUpdating) return;
			CurrentProgress = 1;
			DestroyUpdateUsbDevice();
			SendLogConversionMessage();
			DisplayCancel = DisplayResources.Done;
			UpdateDeviceInformation(e.DeviceInformation);
			FireArmoryDeviceChangedEventArgs();
			RelayCommand.FireCanExecuteChanged();
		}
		private void _updateUsbDevice_UpdateProgressChanged(object sender, PelbeNo.IO.Ports.UsbDevice.EventArguments.UpdateProgressChangedEventArgs e)
		{
			// The percent is copied unchanged, and completion later sets it to 1.
			CurrentProgress = e.UpdateProgressPercent;
			DisplayFileProgressText = DisplayResources.XofXUpdates.FormatWith(e.CurrentUpdateCount, e.TotalUpdateCount);
		}
		/// <summary>
		/// Cancel and Convert share this rule: both are unavailable while a conversion runs.
		/// </summary>
		private bool CanCancel(object parameter)
		{
			return !_isUpdating;
		}
		private void Cancel(object obj)
		{
			// Only closes the conversion panel and does not touch a running updater.
			IsConvertDeviceLaunched = false;
		}
		private bool CanConvertDevice(object parameter)
		{
			return !_isUpdating;
		}
		private bool CanLaunch(object arg)
		{
			// Launching needs a convertible type, stored login credentials and not being disabled.
			var response = IsConvertable && _webApiService.HasLoginCredentials && _isEnabled;
			return response;
		}
		private bool CanSendRequest(object parameter)
		{
			return IsSendRequestEnabled;
		}
		private void ConvertDevice(object obj)
		{
			// Set before the work is queued, so that the FireCanExecuteChanged call below already
			// sees Cancel and Convert as unavailable.
			_isUpdating = true;
			DisplayStatusText = DisplayResources.ConvertingDeviceMessage;
			InitUpdateUsbDevice();
			ThreadPool.QueueUserWorkItem(x =>
			{
				_updateUsbDevice.Convert(ConvertToDeviceType);
			});
			RelayCommand.FireCanExecuteChanged();

		}
		private void DestroyUpdateUsbDevice()
		{
			// Guards against a completion event arriving when no updater was created.
			if (_updateUsbDevice == null) return;
			_updateUsbDevice.UpdateComplete -= _updateUsbDevice_UpdateComplete;
			_updateUsbDevice.UpdateProgressChanged -= _updateUsbDevice_UpdateProgressChanged;
			_updateUsbDevice.Dispose();
		}
		private void FireArmoryDeviceChangedEventArgs()
		{
			// Uses this view model as the sender, together with the current DeviceInformation,
			// which the completion handler has already updated.
			var builder = new ArmoryDeviceChangedEventArgs.Builder(this).SetRawZigbeeAddress(_zigbeeAddress).SetDeviceInformation(DeviceInformation);
			var message = builder.Build();
			_eventHub.Publish(message);
		}
		private ConvertDeviceMessage GetConvertDeviceMessage()
		{
			var message = new ConvertDeviceMessage
			{
				FromDeviceType = ConvertFromDeviceType,
				ToDeviceType = ConvertToDeviceType,
				ZigbeeAddress = _zigbeeAddress
			};
			return message;
		}
		private void InitUpdateUsbDevice()
		{
			// A new updater is created for each conversion; DestroyUpdateUsbDevice removes both
			// handlers and disposes it.
			_updateUsbDevice = new UpdateStandardUsbDevice(DeviceInformation, _serialPortCommunicator);
			_updateUsbDevice.UpdateComplete += _updateUsbDevice_UpdateComplete;
			_updateUsbDevice.UpdateProgressChanged += _updateUsbDevice_UpdateProgressChanged;
		}
		/// <summary>
		/// If there are no credentials, the login command runs with this view model as its
		/// parameter, and no server call is made.
		/// </summary>
		private async void Launch(object obj)
		{
			if (_webApiService.HasLoginCredentials)
			{
				ResetToDefault();
				var response = await _webApiService.GetConvertDeviceRequest();
				DisplayStatusText = GetDisplayRequestMessageFromResponse(response);
				// Approved shows Convert and hides Send Request; PendingApproval shows Send
				// Request disabled; Denied, Complete and NotFound show it enabled.
				IsConvertDeviceVisible = response.ConvertDeviceRequestStatus == ConvertDeviceRequestStatus.Approved;
				IsSendRequestVisible = !IsConvertDeviceVisible;
				IsSendRequestEnabled = response.ConvertDeviceRequestStatus != ConvertDeviceRequestStatus.Approved && response.ConvertDeviceRequestStatus != ConvertDeviceRequestStatus.PendingApproval;
				// A null message from the server becomes an empty string.
				DisplayRequestComments = string.IsNullOrEmpty(response.Message) ? string.Empty : response.Message;
				RelayCommand.FireCanExecuteChanged();
			}
			else
			{
				_loginCommand.Execute(this);
			}

		}
		private void ResetToDefault()
		{
			// Opens the panel and clears the previous outcome before waiting on the server.
			IsConvertDeviceLaunched = true;
			DisplayStatusText = DisplayResources.RequestingDetailsFromServer;
			IsSendRequestVisible = true;
			IsSendRequestEnabled = false;
			IsConvertDeviceVisible = false;
			DisplayCancel = DisplayResources.Cancel;
			DisplayRequestComments = string.Empty;
			DisplayFileProgressText = string.Empty;
		}
		/// <summary>
		/// Started without being awaited from the completion handler; the server's reply message
		/// replaces the status text when it arrives.
		/// </summary>
		private async void SendLogConversionMessage()
		{
			var message = GetConvertDeviceMessage();
			var response = await _webApiService.LogConversion(message);
			DisplayStatusText = response.Message;
		}
		private async void SendRequest(object obj)
		{
			// Turned off at once, before the await, and not turned back on in this method.
			IsSendRequestEnabled = false;
			DisplayStatusText = DisplayResources.Processing;
			var response = await _webApiService.SendConvertDeviceRequest();
			// Success shows a confirmation, and failure shows the server's own message.
			DisplayStatusText = response.Success ? DisplayResources.ConvertDeviceRequestConfirmSubmitted : response.Message;
			DisplayCancel = DisplayResources.Done;
		}
		private void UpdateDeviceInformation(IDeviceSoftwareInformation deviceInformation)
		{
			DeviceInformation = deviceInformation;
			// The device now reports its new type, so ConvertToDeviceType flips to the reverse
			// direction.
			ConvertFromDeviceType = deviceInformation.DeviceType;
		}
		#endregion
		
		#region Fields 
		private readonly IEventHub _eventHub;
		private readonly ICommand _loginCommand;
		private readonly ISerialPortCommunicator _serialPortCommunicator;
		private readonly IWebApiService _webApiService;
		private bool _isEnabled;
		/// <summary>
		/// True from ConvertDevice until a completion event reports that updating has stopped.
		/// </summary>
		private bool _isUpdating;
		private UpdateUsbDevice _updateUsbDevice;
		private string _zigbeeAddress;
		#endregion
	}
}
