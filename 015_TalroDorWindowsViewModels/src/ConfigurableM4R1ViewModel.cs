/*
 * Manages a device's magazine-capacity setting over a serial port. A refresh puts the device into
 * USB operation once and then requests status followed by capacity; choosing a capacity writes it
 * to the device; a reset erases the device settings and restarts it. Operations set
 * CurrentSettingStatus to Loading, switch the message factory, and queue a thread-pool item that
 * passes a sending method and a response handler to EventHubBinder. The sending method then waits
 * on an AutoResetEvent that the handler sets once the response matches this COM port. Magazine
 * insert and remove events from the event hub, also filtered by COM port, update HasMagazine and
 * the selected capacity.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Commands;
using TalroDor.Windows.ViewModels.Helpers;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.Windows.Enums;
using TalroDor.Common.Helpers;

namespace TalroDor.Windows.ViewModels
{
	public class ConfigurableM4R1ViewModel : ResetableDeviceViewModel
	{
		#region Constants and Fields

		/// <summary>
		/// These are the only accepted capacities. SetCapacity turns any other reported value into
		/// null.
		/// </summary>
		private static readonly int[] Irm4MagazineSizes = new[] {30, 150};
		private readonly IEventHub _eventHub;
		/// <summary>
		/// Makes SetUsbOperation send its setup commands only once. A successful reset clears it so
		/// the commands are sent again.
		/// </summary>
		private bool _isUsbOperationSet;
		/// <summary>
		/// OnClientRequestCapacityResponse sets it, and SendMagazineCapacityRequest waits up to
		/// 1000 ms for it.
		/// </summary>
		private readonly AutoResetEvent _requestCapacityAutoResetEvent = new AutoResetEvent(false);
		/// <summary>
		/// The restart acknowledgement sets it, and EraseDeviceSettingsAndReset waits up to 3000 ms
		/// for it.
		/// </summary>
		private readonly AutoResetEvent _resetAutoResetEvent = new AutoResetEvent(false);
		/// <summary>
		/// OnClientWriteCapacityResponse sets it, and SendWriteMagazineCapacityMessage waits up to
		/// 1000 ms for it.
		/// </summary>
		private readonly AutoResetEvent _writeCapacityAutoResetEvent = new AutoResetEvent(false);

		#endregion

		#region Constructors

		public ConfigurableM4R1ViewModel(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator)
			: base(deviceInformation, serialPortCommunicator)
		{
			AvaialbleMagazineCapacities = Irm4MagazineSizes;

			_eventHub = Container.GetObject<IEventHub>();
			// Both subscriptions are removed again in Dispose.
			_eventHub.Subscribe<ClientMagazineInserted>(OnClientMagazineInserted);
			_eventHub.Subscribe<ClientMagazineRemoved>(OnClientMagazineRemoved);
		}

		#endregion

		#region Public Properties

		public int[] AvaialbleMagazineCapacities
		{
			get { return GetValue(() => AvaialbleMagazineCapacities); }
			set { SetValue(() => AvaialbleMagazineCapacities, value); }
		}

		public override bool CanRefresh
		{
			get { return CurrentSettingStatus != SettingStatus.Loading; }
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

		/// <summary>
		/// Each set also tries to write the value to the device. SaveMagazineCapacty skips the
		/// write while the status is Loading, so values applied from device messages are not echoed
		/// back.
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

		#endregion

		#region Public Methods and Operators

		protected override bool CanResetDevice()
		{
			return CurrentSettingStatus != SettingStatus.Loading;
		}

		protected override void RefreshDevice()
		{
			// USB operation is configured before the capacity is loaded, so the device is already
			// in that mode when the requests go out.
			SetUsbOperation();
			LoadMagazineCapacity();
		}

		protected override void ResetDevice()
		{
			CurrentSettingStatus = SettingStatus.Loading;
			SetMessageFactory();
			// The acknowledgement handler sets _resetAutoResetEvent, and
			// EraseDeviceSettingsAndReset waits on it on the pool thread.
			ThreadPool.QueueUserWorkItem(s => EventHubBinder<ClientAcknowledgeConsoleDeviceRestartComplete>.Bind(EraseDeviceSettingsAndReset, OnClientAcknowledgeConsoleDeviceRestartComplete));
			RelayCommand.FireCanExecuteChanged();
		}

		private void EraseDeviceSettingsAndReset()
		{
			var eraseDeviceSettingsCommand = new ServerEraseDeviceSettings(SerialPortCommunicator, DeviceType);
			eraseDeviceSettingsCommand.Send();

			// Gives the erase command time to take effect before the reset is sent.
			Thread.Sleep(500);

			var resetCommand = new ServerReset(SerialPortCommunicator, SoftwareState.Main);
			resetCommand.Send();

			// Clearing the flag makes RefreshDevice send the USB and magazine debug settings again
			// after the erase.
			if(_resetAutoResetEvent.WaitOne(3000))
			{
				_isUsbOperationSet = false;
				RefreshDevice();
			}
			else
			{
				CurrentSettingStatus = SettingStatus.Error;
			}
		}

		private void LoadMagazineCapacity()
		{
			CurrentSettingStatus = SettingStatus.Loading;
			SetMessageFactory();
			ThreadPool.QueueUserWorkItem(s => EventHubBinder<ClientStatusResponse>.Bind(SendClientStatusRequest, OnClientStatusResponse));
		}

		protected override void OnClientStatusResponse(ClientStatusResponse obj)
		{
			// ensure connected properly with client before requesting magazine capacity
			base.OnClientStatusResponse(obj);

			// The capacity request is chained after the status response, so it is only sent once
			// the client has answered.
			ThreadPool.QueueUserWorkItem(s => EventHubBinder<ClientRequestCO2CapacityResponse>.Bind(SendMagazineCapacityRequest, OnClientRequestCapacityResponse));
		}

		private void OnClientAcknowledgeConsoleDeviceRestartComplete(ClientAcknowledgeConsoleDeviceRestartComplete obj)
		{
			if(IsComPortMatch(obj.ComPort) == false)
			{
				return;
			}

			_resetAutoResetEvent.Set();
		}

		private void OnClientMagazineInserted(ClientMagazineInserted obj)
		{
			if(IsComPortMatch(obj.ComPort) == false)
			{
				return;
			}

			SetCapacity(obj.CO2Capacity);

			HasMagazine = true;
			RelayCommand.FireCanExecuteChanged();
		}

		private void OnClientMagazineRemoved(ClientMagazineRemoved obj)
		{
			if(IsComPortMatch(obj.ComPort) == false)
			{
				return;
			}

			// If the magazine is pulled during an exchange, the status becomes Error and is not
			// left at Loading.
			if(CurrentSettingStatus == SettingStatus.Loading)
			{
				CurrentSettingStatus = SettingStatus.Error;
			}

			HasMagazine = false;
			RelayCommand.FireCanExecuteChanged();
		}

		private void OnClientRequestCapacityResponse(ClientRequestCO2CapacityResponse obj)
		{
			if(IsComPortMatch(obj.ComPort) == false)
			{
				return;
			}

			MagazineStatus = String.Empty;
			HasMagazine = obj.HasMagazine;

			if(HasMagazine)
			{
				SetCapacity(obj.CO2Capacity);
			}
			else
			{
				MagazineStatus = DisplayResources.NoMagazineInserted;
			}

			_requestCapacityAutoResetEvent.Set();
		}

		private void OnClientWriteCapacityResponse(ClientWriteCO2CapacityResponse obj)
		{
			if(IsComPortMatch(obj.ComPort) == false)
			{
				return;
			}

			_writeCapacityAutoResetEvent.Set();
		}

		private void SaveMagazineCapacty()
		{
			// prevents loading proper state
			if(CurrentSettingStatus == SettingStatus.Loading)
			{
				return;
			}

			CurrentSettingStatus = SettingStatus.Loading;
			SetMessageFactory();
			ThreadPool.QueueUserWorkItem(s => EventHubBinder<ClientWriteCO2CapacityResponse>.Bind(SendWriteMagazineCapacityMessage, OnClientWriteCapacityResponse));
		}

		private void SendMagazineCapacityRequest()
		{
			var requestCapacity = new ServerRequestCO2Capacity(SerialPortCommunicator);
			requestCapacity.Send();

			// If no response arrives within 1000 ms the status becomes Error; otherwise it becomes
			// Normal.
			CurrentSettingStatus = _requestCapacityAutoResetEvent.WaitOne(1000) == false ? SettingStatus.Error : SettingStatus.Normal;
			RelayCommand.FireCanExecuteChanged();
		}

		private void SendWriteMagazineCapacityMessage()
		{
			if(SelectedMagazineCapacity == null)
			{
				return;
			}

			var capacityCommand = new ServerWriteCO2Capacity(SerialPortCommunicator, SelectedMagazineCapacity.Value);
			capacityCommand.Send();

			CurrentSettingStatus = _writeCapacityAutoResetEvent.WaitOne(1000) == false ? SettingStatus.Error : SettingStatus.Normal;
			RelayCommand.FireCanExecuteChanged();
		}

		private void SetCapacity(int? capacity)
		{
			// Loading stops the SelectedMagazineCapacity setter from writing back to the device.
			// For example, a reported 150 becomes the selection with no write, while a reported
			// 100 becomes null.
			CurrentSettingStatus = SettingStatus.Loading;

			if(capacity.HasValue && AvaialbleMagazineCapacities.Contains(capacity.Value) == false)
			{
				capacity = null;
			}

			SelectedMagazineCapacity = capacity;
			CurrentSettingStatus = SettingStatus.Normal;
		}

		private void SetMessageFactory()
		{
			// message factory will not parse messages well if only a single byte is requested at a time, so increase the minimum bytes
			SerialPortCommunicator.ChangeMessageFactory(new HostDeviceSettingsMessageFactory(DeviceInformation.ComPort, SerialPortCommunicator));
		}

		/// <summary>
		/// Sends USB operation, then magazine debug, then a reset that applies them, with short
		/// pauses between the commands.
		/// </summary>
		private void SetUsbOperation()
		{
			if(_isUsbOperationSet)
			{
				return;
			}

			// set settings
			var usbCommand = new ServerSetUsbOperation(SerialPortCommunicator, true);
			usbCommand.Send();

			Thread.Sleep(100);

			var magazineDebugCommand = new ServerSetMagazineDebug(SerialPortCommunicator, true);
			magazineDebugCommand.Send();

			Thread.Sleep(100);

			// ensure settings are applied
			var resetCommand = new ServerReset(SerialPortCommunicator, SoftwareState.Main);
			resetCommand.Send();

			Thread.Sleep(300);

			_isUsbOperationSet = true;
		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// The lock and the Disposed check make sure the unsubscribe and event disposal run
			// only once, even if calls overlap.
			lock(this)
			{
				if(Disposed)
				{
					return;
				}

				if(disposing)
				{
					_eventHub.Unsubscribe<ClientMagazineInserted>(OnClientMagazineInserted);
					_eventHub.Unsubscribe<ClientMagazineRemoved>(OnClientMagazineRemoved);

					_writeCapacityAutoResetEvent.Dispose();
					_requestCapacityAutoResetEvent.Dispose();
					_resetAutoResetEvent.Dispose();
				}

				base.Dispose(disposing);
			}
		}

		#endregion

		#endregion
	}
}
