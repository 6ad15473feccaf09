/*
 * Holds the state and commands for one lighting controller, identified by a MAC address, on a
 * device settings page. Connecting goes through the lighting service. The outcome shows as a
 * notification, and on success or disconnect it also sets Connected, which re-raises CanConnect
 * and CanUnassign. CurrentSettingStatus gates both commands: any value other than Error allows a
 * refresh, and connecting also needs the service to report no connection. The MAC-address
 * constructor resolves its services from the container and works out the starting Connected flag.
 */
using PelbeNo.Common.Extensions;

namespace TalroDor.Desktop.ViewModels
{
	public class ConfigurableLightingControllerViewModel : IceSubPageViewModel<ConfigurableLightingControllerViewModel>, Interfaces.IConfigurableDeviceViewModel
	{
		private readonly PelbeNo.Common.IEventHub _eventHub;
		private readonly PelbeNo.Common.Interfaces.INotificationService _notificationService;
		private readonly Shows.ILightingService _lightingService;
		private string _macAddress;

		/// <summary>
		/// Resolves the three services from the container and runs the injecting constructor before
		/// this body. Connected starts true only when the service's connected MAC equals this one
		/// and this one is non-null, so a null MAC never counts as connected, even if the service
		/// also reports null.
		/// </summary>
		public ConfigurableLightingControllerViewModel(string macAddress) : this(PelbeNo.Common.Container.GetObject<PelbeNo.Common.IEventHub>(),
																				 PelbeNo.Common.Container.GetObject<PelbeNo.Common.Interfaces.INotificationService>(),
																				 PelbeNo.Common.Container.GetObject<Shows.ILightingService>())
		{
			_macAddress = macAddress;
			Connected = _lightingService.ConnectedMacAddress == macAddress && macAddress != null;
		}

		public ConfigurableLightingControllerViewModel(PelbeNo.Common.IEventHub eventHub,
													   PelbeNo.Common.Interfaces.INotificationService notificationService,
													   Shows.ILightingService lightingService)
		{
			_eventHub = eventHub;
			_notificationService = notificationService;
			_lightingService = lightingService;

			// Starts at Ok so both commands can run at once; ConnectCommand's predicate still
			// depends on the service's IsConnected.
			CurrentSettingStatus = PelbeNo.Windows.Enums.SettingStatus.Ok;
			RefreshCommand = new PelbeNo.Windows.Commands.RelayCommand(x => Refresh(true), x => CanRefresh);
			ConnectCommand = new PelbeNo.Windows.Commands.RelayCommand(x => Connect(), x => CanConnect);
		}

		public event System.EventHandler InitComplete;

		public PelbeNo.Windows.Enums.SettingStatus CurrentSettingStatus
		{
			get => GetValue(c => CurrentSettingStatus);
			set
			{
				SetValue(c => c.CurrentSettingStatus, value, x => x.CanRefresh);
				// CanConnect and CanUpdate derive from CanRefresh but get no property notification
				// here, so forcing all RelayCommands to requery keeps bound buttons in step with
				// the new status.
				PelbeNo.Windows.Commands.RelayCommand.FireCanExecuteChanged();
			}
		}

		public string SerialNumber { get; set; }

		public bool CanUpdate => CanRefresh;

		public string DeviceName
		{
			get => GetValue<ConfigurableLightingControllerViewModel, string>(c => DeviceName);
			set => SetValue<ConfigurableLightingControllerViewModel, string>(c => c.DeviceName, value);
		}

		public bool DisplayMileage => false;

		public long? Mileage => null;

		public System.Collections.Generic.KeyValuePair<System.Guid, string> SelectedGroupName
		{
			get => GetValue(c => c.SelectedGroupName);
			set => SetValue(c => c.SelectedGroupName, value);
		}

		public System.Collections.Generic.Dictionary<System.Guid, string> AvailableGroupNames
		{
			get => GetValue(c => c.AvailableGroupNames);
			set => SetValue(c => c.AvailableGroupNames, value);
		}

		public System.Guid Id
		{
			get => GetValue<System.Guid>(c => c.Id);
			set => SetValue<System.Guid>(c => c.Id, value, c => c.CanConnect);
		}

		public System.Windows.Input.ICommand ConnectCommand
		{
			get => GetValue<System.Windows.Input.ICommand>(c => c.ConnectCommand);
			set => SetValue(c => c.ConnectCommand, value);
		}

		/// <summary>
		/// Example: status Error makes CanRefresh, CanUpdate and CanConnect all false; any other
		/// status leaves CanRefresh true.
		/// </summary>
		public bool CanRefresh => CurrentSettingStatus != PelbeNo.Windows.Enums.SettingStatus.Error;

		/// <summary>
		/// IsConnected comes from the lighting service, so while it reports any connection,
		/// connecting is blocked here as well.
		/// </summary>
		public bool CanConnect => CanRefresh && !_lightingService.IsConnected;

		public PelbeNo.Windows.Commands.RelayCommand RefreshCommand
		{
			get => GetValue<PelbeNo.Windows.Commands.RelayCommand>(c => c.RefreshCommand);
			set => SetValue(c => c.RefreshCommand, value);
		}

		public bool Connected
		{
			get => GetValue(c => c.Connected);
			// Notifies the two derived properties so bindings on CanUnassign and CanConnect
			// refresh with it.
			set => SetValue(c => c.Connected, value, x => x.CanUnassign, x => x.CanConnect);
		}

		public bool CanUnassign => Connected;

		public override string DisplayName => "Lighting";

		public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
		{
			if (Connected && (forceRefresh || CanRefresh))
			{
			}
		}

		private void Connect()
		{
			// Checks again at run time because the service state behind CanConnect can change
			// after the command was last queried.
			if (!CanConnect)
				return;

			// The bool result picks the path: true sets Connected and shows a success message,
			// while false only shows an error and leaves Connected as it was.
			if (_lightingService.ConnectController(_macAddress))
			{
				NotifyConnectionSuccess();
			}
			else
			{
				NotifyConnectionError();
			}
		}

		/// <summary>
		/// Calls the service's disconnect without comparing MAC addresses, then clears Connected
		/// and shows a disconnect message.
		/// </summary>
		public void Disconnect()
		{
			_lightingService.DisconnectController();
			NotifyConnectionDisconnected();
		}

		private void NotifyConnectionSuccess()
		{
			Connected = true;
			// The message format gets the device name and the lighting-controller type name as its
			// two arguments.
			_notificationService.Success(PelbeNo.Common.Languages.DisplayResources.DeviceConnectedFormat.FormatWith(DeviceName, PelbeNo.Common.Enums.DeviceType.LightingController.ToName()));
		}

		private void NotifyConnectionError()
		{
			_notificationService.Error(PelbeNo.Common.Languages.DisplayResources.DeviceConnectionFailedFormat.FormatWith(DeviceName, PelbeNo.Common.Enums.DeviceType.LightingController.ToName()));
		}

		private void NotifyConnectionDisconnected()
		{
			Connected = false;
			_notificationService.Success(PelbeNo.Common.Languages.DisplayResources.DeviceDisconnectedFormat.FormatWith(DeviceName, PelbeNo.Common.Enums.DeviceType.LightingController.ToName()));
		}

		protected override void Dispose(bool disposing)
		{
			lock (this)
			{
				// Checking Disposed under the lock lets the base disposal run once, even across
				// repeated or concurrent calls.
				if (Disposed)
					return;

				base.Dispose(disposing);
			}
		}
	}
}
