using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.RFID;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
	/// <summary>
	/// Lists the RFID hallway readers found, with one UpdateDeviceViewModel subpage per MAC
	/// address.
	/// </summary>
	public class RfidDevicesPageViewModel : IceSubPageViewModel<RfidDevicesPageViewModel>
	{
		private readonly IArmoryService _armoryService;

		/// <summary>
		///    Constructor.
		/// </summary>
		public RfidDevicesPageViewModel()
		{
			// SubPages must exist before the background search starts, because AddRfidHallway and
			// RfidDeviceFound read it.
			SubPages = new ObservableCollection<IIceSubPageViewModel>();

			_armoryService = Container.GetObject<IArmoryService>();

			RefreshCommand = new RelayCommand(p => RefreshRfidHallways());
			// The command parameter must be an UpdateDeviceViewModel; any other type throws an
			// InvalidCastException.
			UnassignCommand = new RelayCommand(p => RemoveRfidHallway((UpdateDeviceViewModel)p));

			// Find the Rfid hallways
			ThreadPool.QueueUserWorkItem(x => FindRfidHallways());
		}

		/// <summary>
		///     Gets the Display name for the page
		/// </summary>
		public override string DisplayName
		{
			get { return DisplayResources.Rfid; }
		}

		/// <summary>
		///     Gets the type of device.
		/// </summary>
		public DeviceType DeviceType
		{
			get { return DeviceType.Rfid; }
		}

		/// <summary>
		///     Gets or sets the rfid communicator sub view models
		/// </summary>
		public ObservableCollection<IIceSubPageViewModel> SubPages
		{
			get { return GetValue(c => c.SubPages); }
			// Replacing the collection also raises a change for RfidDeviceFound, which depends on
			// it.
			set { SetValue(c => c.SubPages, value, c => c.RfidDeviceFound); }
		}

		/// <summary>
		///     Gets or sets the command to refresh the rfid hallways and their configurations
		/// </summary>
		public ICommand RefreshCommand
		{
			get { return GetValue(c => c.RefreshCommand); }
			set { SetValue(c => c.RefreshCommand, value); }
		}

		/// <summary>
		///     Gets or sets the unassign command
		/// </summary>
		public ICommand UnassignCommand
		{
			get { return GetValue(c => c.UnassignCommand); }
			set { SetValue(c => c.UnassignCommand, value); }
		}

		/// <summary>
		///     Gets or sets if the system is currently detecting rfid hallways
		/// </summary>
		public bool DetectingRfidHallways
		{
			get { return GetValue(c => c.DetectingRfidHallways); }
			// RfidDeviceFound and MissingRfidDisplay are raised as well, so the empty-list text
			// switches between loading and not found.
			set { SetValue(c => c.DetectingRfidHallways, value, c => c.RfidDeviceFound, c => c.MissingRfidDisplay); }
		}

		/// <summary>
		///     Gets the display value when no rfid hallways are found
		/// </summary>
		public string MissingRfidDisplay
		{
			get { return DetectingRfidHallways ? DisplayResources.Loading : DisplayResources.RfidNotFound; }
		}

		/// <summary>
		///     Gets if there is an connected rfid hallways to configure.
		/// </summary>
		public bool RfidDeviceFound
		{
			// True as soon as any subpage exists, whether or not that reader is currently
			// connected.
			get { return SubPages.Any(); }
		}

		/// <summary>
		///     Gets the number of connected rfid hallways.
		/// </summary>
		public int ConnectedRfidHallways
		{
			get
			{
				// Counts only readers still marked Connected; subpages of other device kinds are
				// skipped.
				return SubPages
					.OfType<UpdateDeviceViewModel>()
					.Select(x => x.ConfigurableDeviceViewModel)
					.OfType<ConfigurableRfidHallwayDeviceViewModel>()
					.Count(x => x.Connected);
			}
		}

		/// <summary>
		///     Refreshes the current rfid hallways and looks for new ones.
		/// </summary>
		private void RefreshRfidHallways()
		{
			// Runs off the UI thread because refreshing and searching talk to the hardware.
			ThreadPool.QueueUserWorkItem(s =>
			{
				// Existing readers are refreshed first, then the search adds only new MAC
				// addresses.
				SubPages.OfType<UpdateDeviceViewModel>().ForEach(x => x.ConfigurableDeviceViewModel.Refresh(false, false));

				FindRfidHallways();
			});
		}

		/// <summary>
		///     Locates the connected RfidHallway(s) and then initializes the configurable device for it.
		/// </summary>
		private async void FindRfidHallways()
		{
			// The flag stays true for the whole search so the page shows loading. If the search
			// throws, the flag is never cleared, and since this method is async void the exception
			// is not caught here.
			DetectingRfidHallways = true;

			// Rfid hallways are per server, so multiple subpages are possible.
			var rfidHallways = (await RfidMonitor.Instance.FindRfidHallways(true)).ToArray();

			// Add ones that are not yet added 
			foreach (var rfidHallway in rfidHallways)
			{
				// Duplicates are skipped inside AddRfidHallway, so repeated searches are allowed.
				AddRfidHallway(rfidHallway);
			}

			DetectingRfidHallways = false;
		}

		/// <summary>
		///     Adds a mac hallway rfid to the list if not already added
		/// </summary>
		/// <param name="rfidCommunicator"></param>
		private void AddRfidHallway(RfidCommunicator rfidCommunicator)
		{
			// A MAC address already listed is ignored, which stops a refresh from making duplicate
			// subpages.
			if (SubPages.OfType<UpdateDeviceViewModel>().Any(x => x.DeviceType == DeviceType.Rfid && x.RfidCommunicator.MacAddress == rfidCommunicator.MacAddress))
				return;

			// Build information for the common device subpage
			var info = new CustomDeviceInformation
			{
				DeviceType = DeviceType.Rfid,
				Address = rfidCommunicator.MacAddress,
				SoftwareVersion = rfidCommunicator.ApplicationVersion
			};

			// Create the shell
			var updateViewModel = UpdateDeviceViewModel.MakeBuilder(info)
				.SetUnassignDeviceCommand(UnassignCommand)
				.SetRfidCommunicator(rfidCommunicator)
				.Build();

			// Calls the overload that takes an UpdateDeviceViewModel; the subpage is added on the
			// UI thread.
			AddRfidHallway(updateViewModel);

			// The event is published when the add is started, and may arrive before the subpage is
			// in the list.
			EventHub.Publish(new RfidHallwayFoundEventArgs(this, rfidCommunicator.MacAddress, rfidCommunicator.ApplicationVersion));
		}

		/// <summary>
		///     Adds a device to the list on the UI thread.
		/// </summary>
		/// <param name="updateDevice"></param>
		private async void AddRfidHallway(UpdateDeviceViewModel updateDevice)
		{
			// The handler is attached before adding so later changes to the configurable device
			// update the connected count.
			updateDevice.PropertyChanged += UpdateDevicePropertyChanged;
			// SubPages is bound to the UI, so it must be changed on the UI thread.
			await SubPages.AddOnUi(updateDevice);

			// Trigger the count
			OnPropertyChanged(c => c.RfidDeviceFound);
			OnPropertyChanged(c => c.ConnectedRfidHallways);
		}

		/// <summary>
		///     Removes the Rfid and configurations from the subview list
		/// </summary>
		/// <param name="updateDeviceViewModel"></param>
		private void RemoveRfidHallway(UpdateDeviceViewModel updateDeviceViewModel)
		{
			// Only RFID hallway devices can be unassigned here; other devices are ignored.
			if (!(updateDeviceViewModel.ConfigurableDeviceViewModel is ConfigurableRfidHallwayDeviceViewModel)) return;

			// Get the device
			var device = SubPages.OfType<UpdateDeviceViewModel>()
				.Select(x => x.ConfigurableDeviceViewModel)
				.OfType<ConfigurableRfidHallwayDeviceViewModel>()
				.First(x => x.MacAddress == updateDeviceViewModel.MacAddress);

			// The reader is disconnected but the subpage stays in the list, so the connected count
			// changes and the subpage count does not.
			device.Disconnect();
		}

		/// <summary>
		///     Executed when properties of a rfid page subviewmodel changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdateDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a replaced ConfigurableDeviceViewModel changes the connected count.
			if (e.PropertyName == GetPropertyName<UpdateDeviceViewModel>(c => c.ConfigurableDeviceViewModel))
			{
				OnPropertyChanged(c => c.ConnectedRfidHallways);
			}
		}
	}
}
