/*
 * Lists the EMV readers found on the network, each wrapped in an UpdateDeviceViewModel sub-page.
 * Construction resolves services and starts a search on the thread pool; refresh also ends in
 * FindEmvReaders. That method adds each result whose MAC is not yet listed and publishes a found
 * event. Adds and removes run through UI-thread helpers and re-raise EmvReaderDeviceFound and
 * ConnectedModules. The page watches each listed device, so when its configurable view model is
 * replaced, every reader's Connected flag is recomputed. Page load and unload pass through to all
 * sub-pages.
 */
#nullable disable

using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Desktop.ViewModels
{
	public class EmvReaderDevicesPageViewModel : IceSubPageViewModel<EmvReaderDevicesPageViewModel>
	{
		#region Protected/Private Properties

		protected PelbeNo.IO.Ports.IP.ITcpDeviceFinder TcpDeviceFinder { get; set; }
		private TalroDor.Data.Services.IArmoryService ArmoryService { get; set; }
		private PelbeNo.Common.IEventHub EventHub { get; set; }

		#endregion Protected/Private Properties

		#region Constructors

		public EmvReaderDevicesPageViewModel()
		{
			TcpDeviceFinder = PelbeNo.Common.Container.GetObject<PelbeNo.IO.Ports.IP.ITcpDeviceFinder>();
			ArmoryService = PelbeNo.Common.Container.GetObject<TalroDor.Data.Services.IArmoryService>();
			EventHub = PelbeNo.Common.Container.GetObject<PelbeNo.Common.IEventHub>();

			// SubPages has to exist before the queued search below, because every result is added
			// to it.
			SubPages = new System.Collections.ObjectModel.ObservableCollection<Interfaces.IIceSubPageViewModel>();
			DeviceType = PelbeNo.Common.Enums.DeviceType.EmvReader;

			RefreshCommand = new PelbeNo.Windows.Commands.RelayCommand(x => RefreshEmvReaders());
			UnassignCommand = new PelbeNo.Windows.Commands.RelayCommand(p => DisconnectEmvReader((UpdateDeviceViewModel)p));

			// The search runs on a pool thread, so the constructor returns before any reader is
			// listed.
			System.Threading.ThreadPool.QueueUserWorkItem(x => FindEmvReaders());
		}

		#endregion Constructors

		#region Public Properties

		public System.Collections.ObjectModel.ObservableCollection<Interfaces.IIceSubPageViewModel> SubPages
		{
			get { return GetValue<System.Collections.ObjectModel.ObservableCollection<Interfaces.IIceSubPageViewModel>>(c => c.SubPages); }
			set { SetValue(c => c.SubPages, value); }
		}

		public PelbeNo.Common.Enums.DeviceType DeviceType
		{
			get { return GetValue(c => c.DeviceType); }
			set { SetValue(c => c.DeviceType, value); }
		}

		public override string DisplayName => "EMV Readers";

		public System.Windows.Input.ICommand RefreshCommand
		{
			get { return GetValue<System.Windows.Input.ICommand>(c => c.RefreshCommand); }
			set { SetValue(c => c.RefreshCommand, value); }
		}

		public System.Windows.Input.ICommand UnassignCommand
		{
			get { return GetValue<System.Windows.Input.ICommand>(c => c.UnassignCommand); }
			set { SetValue(c => c.UnassignCommand, value); }
		}

		public PelbeNo.Windows.Enums.SettingStatus RefreshStatus
		{
			get { return GetValue(c => c.RefreshStatus); }
			set { SetValue(c => c.RefreshStatus, value); }
		}

		public bool IsSelectingDevice
		{
			get { return GetValue(c => c.IsSelectingDevice); }
			set { SetValue(c => c.IsSelectingDevice, value); }
		}

		/// <summary>
		/// Computed on read; AddEmvReader and RemoveEmvReader raise its change notice by hand.
		/// </summary>
		public bool EmvReaderDeviceFound => SubPages.Any();

		public int ConnectedModules
		{
			get
			{
				// Example: three sub-pages, of which two wrap EMV readers and one of those is
				// connected, gives 1.
				int Result = SubPages.OfType<UpdateDeviceViewModel>()
									 .Select(x => x.ConfigurableDeviceViewModel)
									 .OfType<EmvReaderDeviceViewModel>()
									 .Count(x => x.Connected);

				return Result;
			}
		}

		#endregion Public Properties

		#region Public Methods

		public override void PageLoaded()
		{
			base.PageLoaded();

			foreach (var subPage in SubPages)
			{
				subPage.PageLoaded();
			}
		}

		public override void PageUnloaded()
		{
			base.PageUnloaded();

			foreach (var subPage in SubPages)
			{
				subPage.PageUnloaded();
			}
		}

		/// <summary>
		/// async void, so the caller continues at the await. The handler is attached before the
		/// UI-thread add, and the two computed properties are notified only after the add
		/// completes.
		/// </summary>
		public async void AddEmvReader(UpdateDeviceViewModel updateDevice)
		{
			updateDevice.PropertyChanged += UpdateDevicePropertyChanged;
			await SubPages.AddOnUi(updateDevice);
			OnPropertyChanged(c => c.EmvReaderDeviceFound);
			OnPropertyChanged(c => c.ConnectedModules);
		}

		public async void RemoveEmvReader(UpdateDeviceViewModel updateDevice)
		{
			// Detaching first stops a removed device from triggering the Connected recalculation.
			updateDevice.PropertyChanged -= UpdateDevicePropertyChanged;
			await SubPages.RemoveOnUi(updateDevice);
			OnPropertyChanged(c => c.EmvReaderDeviceFound);
			OnPropertyChanged(c => c.ConnectedModules);
		}

		#endregion Public Methods

		#region Private Methods

		private async void FindEmvReaders()
		{
			// The search asks for StarEmvReader devices, but the entries it builds are typed
			// EmvReader.
			var tcpDeviceFindResults = await TcpDeviceFinder.FindDevices(PelbeNo.Common.Enums.DeviceType.StarEmvReader);

			foreach (var item in tcpDeviceFindResults)
			{
				AddEmvReader(item);
			}
		}

		private void RefreshEmvReaders()
		{
			// Runs off the UI thread: every listed device refreshes with forceRefresh false, and
			// then discovery runs again. Known MACs are skipped, so repeated refreshes do not add
			// duplicates.
			System.Threading.ThreadPool.QueueUserWorkItem(s =>
			{
				SubPages.OfType<UpdateDeviceViewModel>().ForEach(x => x.ConfigurableDeviceViewModel.Refresh(false));

				FindEmvReaders();
			});
		}

		private void DisconnectEmvReader(UpdateDeviceViewModel updateDeviceViewModel)
		{
			// The command parameter must wrap an EMV reader view model; anything else is ignored.
			if (!(updateDeviceViewModel.ConfigurableDeviceViewModel is EmvReaderDeviceViewModel EmvReaderDeviceViewModel))
				return;

			var EmvReaders = SubPages.OfType<UpdateDeviceViewModel>()
									.Select(x => x.ConfigurableDeviceViewModel)
									.OfType<EmvReaderDeviceViewModel>();
			// Disconnects every connected reader whose Id matches the chosen one, and passes over
			// readers that report UploadingLogo.
			foreach (var EmvReader in EmvReaders)
			{
				if (EmvReader.UploadingLogo)
				{
				}
				else if (EmvReader.Connected && EmvReader.Id == EmvReaderDeviceViewModel.Id)
				{
					EmvReader.Disconnect();
				}
			}
		}

		private void AddEmvReader(PelbeNo.IO.Ports.IP.ITcpDeviceFindResult tcpDeviceFindResult)
		{
			// A result is a duplicate when an EMV reader sub-page already has the same MAC
			// address.
			if (SubPages.OfType<UpdateDeviceViewModel>().Any(x => x.DeviceType == PelbeNo.Common.Enums.DeviceType.EmvReader
															  && x.MacAddress == tcpDeviceFindResult.MacAddress))
				return;

			var CustomDeviceInformation = new PelbeNo.IO.Ports.UsbDevice.Utility.CustomDeviceInformation
			{
				DeviceType = PelbeNo.Common.Enums.DeviceType.EmvReader,
				SoftwareVersion = tcpDeviceFindResult.ApplicationVersion,
				Address = tcpDeviceFindResult.MacAddress
			};

			// Giving the builder UnassignCommand sends the sub-page's unassign action back to
			// DisconnectEmvReader with that sub-page as parameter.
			var updateDevice = UpdateDeviceViewModel.MakeBuilder(CustomDeviceInformation)
													.SetUnassignDeviceCommand(UnassignCommand)
													.SetMacAddress(tcpDeviceFindResult.MacAddress)
													.SetIpAddress(tcpDeviceFindResult.IpAddress)
													.Build();

			AddEmvReader(updateDevice);
			// Because of the duplicate check above, the event goes out only for newly listed
			// readers.
			EventHub.Publish(new EventArguments.EmvReaderFoundEventArgs(this, tcpDeviceFindResult.MacAddress, tcpDeviceFindResult.IpAddress));
		}

		private void UpdateDevicePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only a replaced ConfigurableDeviceViewModel matters. Each reader's Connected is then
			// set by whether its IP equals the one the EMV helper reports as connected, so at most
			// readers sharing that IP show as connected.
			if (e.PropertyName == GetPropertyName<UpdateDeviceViewModel>(c => c.ConfigurableDeviceViewModel))
			{
				foreach (var item in SubPages.OfType<UpdateDeviceViewModel>())
				{
					if (!(item.ConfigurableDeviceViewModel is EmvReaderDeviceViewModel EmvReaderDeviceViewModel))
						continue;

					EmvReaderDeviceViewModel.Connected = Helpers.EmvHelper.Instance.ConnectedIpAddress == EmvReaderDeviceViewModel.IpAddress;
				}

				OnPropertyChanged(c => c.ConnectedModules);
			}
		}

		#endregion Private Methods
	}
}
