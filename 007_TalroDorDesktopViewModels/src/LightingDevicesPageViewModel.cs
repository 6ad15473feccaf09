/*
 * Runs the lighting page: it finds lighting controllers through the lighting service, wraps each
 * result in an UpdateDeviceViewModel and keeps them in SubPages, which receive the page's load and
 * unload calls. The constructor resolves its services from the container, reads the saved manual
 * IP address and starts a refresh at once. A refresh runs on the thread pool: it sets
 * RefreshStatus to Pending, removes every listed device, searches again with the manual IP address
 * and sets Succeeded. Adding or removing a device subscribes or unsubscribes its PropertyChanged
 * handler and raises notices for LightingDeviceFound, ConnectedControllers and
 * CanManuallyTriggerShows.
 */
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using TalroDor.Desktop.ViewModels.Shows;
using System.Text.RegularExpressions;
using TalroDor.Data;

namespace TalroDor.Desktop.ViewModels
{
	public class LightingDevicesPageViewModel : IceSubPageViewModel<LightingDevicesPageViewModel>
	{
        /// <summary>
        /// Backing field for ManualIpAddress; holds null when the entered text was blank or not a
        /// valid IPv4 address.
        /// </summary>
        private string _manualIpAddress;
		protected ILightingService LightingService { get; set; }
		private IArmoryService ArmoryService { get; set; }
		private IShowService ShowService { get; set; }
		private ISystemInformationService SystemInformationService { get; set; }

		public LightingDevicesPageViewModel()
        {
            SystemInformationService = PelbeNo.Common.Container.GetObject<ISystemInformationService>();
            // Read before the first refresh below, so the first search already uses the saved
            // address.
            _manualIpAddress = SystemInformationService.GetSystemInformation().LightingControllerManualIpAddress;
			LightingService = PelbeNo.Common.Container.GetObject<ILightingService>();
			ArmoryService = PelbeNo.Common.Container.GetObject<IArmoryService>();
			ShowService = PelbeNo.Common.Container.GetObject<IShowService>();
            SubPages = new ObservableCollection<IIceSubPageViewModel>();
            DeviceType = DeviceType.LightingController;
            RefreshCommand = new RelayCommand(p => RefreshLightingControllers());
            // The command parameter is cast to UpdateDeviceViewModel, so a parameter of another
            // type throws InvalidCastException.
            UnassignCommand = new RelayCommand(p => DisconnectLightingController((UpdateDeviceViewModel)p));
            // Starts the first search during construction; the work is queued on the thread pool,
            // so the constructor does not wait for it.
            RefreshLightingControllers();
		}

        public ObservableCollection<IIceSubPageViewModel> SubPages
        {
            get => GetValue<ObservableCollection<IIceSubPageViewModel>>(c => c.SubPages);

            set => SetValue(c => c.SubPages, value);
        }

        public DeviceType DeviceType
        {
            get => GetValue<DeviceType>(c => c.DeviceType);

            set => SetValue(c => c.DeviceType, value);
        }

        public override string DisplayName => DisplayResources.Lighting;

        public ICommand RefreshCommand
        {
            get => GetValue<ICommand>(c => c.RefreshCommand);

            set => SetValue(c => c.RefreshCommand, value);
        }

        public ICommand UnassignCommand
        {
            get => GetValue<ICommand>(c => c.UnassignCommand);

            set => SetValue(c => c.UnassignCommand, value);
        }

        public SettingStatus RefreshStatus
        {
            get => GetValue<SettingStatus>(c => c.RefreshStatus);
            set => SetValue(c => c.RefreshStatus, value);
        }

        public bool IsSelectingDevice
        {
            get => GetValue<bool>(c => c.IsSelectingDevice);
            set => SetValue(c => c.IsSelectingDevice, value);
        }

        public bool LightingDeviceFound => SubPages.Any();

        public int ConnectedControllers
		{
            get
			{
                // Counts only lighting controller view models whose Connected is true; devices
                // with other configurable types are skipped.
                var count = SubPages.OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel).OfType<ConfigurableLightingControllerViewModel>().Count(x => x.Connected);
                return count;
            }
        }

        /// <summary>
        /// True with at least one connected controller, or when any stored show contains a
        /// lighting-show event; ShowService.GetShows is called on every read once no controller is
        /// connected.
        /// </summary>
        public bool CanManuallyTriggerShows => (ConnectedControllers > 0) || (ShowService.GetShows().Count(x => x.Events.Any(ev => ev.EventType == ShowEventType.LightingShow)) > 0);

        public string ManualIpAddress
        {
            get => _manualIpAddress;
            set
			{
                // An unchanged value returns before validation, saving or refreshing.
                if (_manualIpAddress == value)
                    return;
                _manualIpAddress = string.IsNullOrWhiteSpace(value) || !Regex.IsMatch(value, @"^((25[0-5]|(2[0-4]|1\d|[1-9]|)\d)\.?\b){4}$") ? null : value;
                // Saves and then refreshes even for rejected input, so a rejected entry saves null
                // and the new search passes null to FindDevices.
                SaveSystemInformation();
                RefreshLightingControllers();
            }
        }

        private void SaveSystemInformation()
        {
            // The work item reads ManualIpAddress when it runs, so it stores the value current at
            // that moment.
            ThreadPool.QueueUserWorkItem(c =>
            {
                var systemInfo = SystemInformationService.GetSystemInformation();
                systemInfo.LightingControllerManualIpAddress = ManualIpAddress;
                SystemInformationService.SaveSystemInformation(systemInfo);
            });
        }

        public override void PageLoaded()
        {
            base.PageLoaded();
            // Forwards the load to each listed device page as well.
            foreach (var subPage in SubPages) subPage.PageLoaded();
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();
            foreach (var subPage in SubPages) subPage.PageUnloaded();
        }

        /// <summary>
        /// Callers cannot await this async void method; the notices are raised only after the
        /// UI-side add completes, so the derived counts include the new device.
        /// </summary>
        public async void AddLightingController(UpdateDeviceViewModel updateDevice)
        {
            updateDevice.PropertyChanged += UpdateDevicePropertyChanged;
		    await SubPages.AddOnUi(updateDevice);
		    OnPropertyChanged(c => c.LightingDeviceFound);
		    OnPropertyChanged(c => c.ConnectedControllers);
		    OnPropertyChanged(c => c.CanManuallyTriggerShows);
		}

        public async void RemoveLightingController(UpdateDeviceViewModel updateDevice)
        {
            // Unsubscribes first so a removed device no longer triggers count notices on this
            // page.
            updateDevice.PropertyChanged -= UpdateDevicePropertyChanged;
		    await SubPages.RemoveOnUi(updateDevice);
		    OnPropertyChanged(c => c.LightingDeviceFound);
		    OnPropertyChanged(c => c.ConnectedControllers);
		    OnPropertyChanged(c => c.CanManuallyTriggerShows);
		}

        private async Task FindLightingControllers()
        {
	        // ToArray reads the search results once before adding them.
	        var results = (await LightingService.FindDevices(ManualIpAddress)).ToArray();
	        foreach (var lightingController in results)
	        {
		        // Calls the ILightingDeviceFindResult overload, which skips duplicates and builds
		        // the view model.
		        AddLightingController(lightingController);
	        }
        }

        private void RefreshLightingControllers()
        {
	        // With no lighting service resolved, nothing is queued and RefreshStatus keeps its
	        // current value.
	        if (LightingService == null)
		        return;

	        ThreadPool.QueueUserWorkItem(async s =>
	        {
		        await UiThread.Invoke(() => RefreshStatus = SettingStatus.Pending);
                // ToList copies the devices first, because removing them while enumerating
                // SubPages directly would modify the collection being enumerated.
                SubPages.OfType<UpdateDeviceViewModel>().ToList().ForEach(RemoveLightingController);
		        await FindLightingControllers();
		        await UiThread.Invoke(() => RefreshStatus = SettingStatus.Succeeded);
	        });
        }
	    private void DisconnectLightingController(UpdateDeviceViewModel updateDeviceViewModel)
		{
			// Only lighting controller view models can be disconnected; any other configurable
			// type returns without action.
			if (!(updateDeviceViewModel.ConfigurableDeviceViewModel is ConfigurableLightingControllerViewModel removeVm))
				return;
			var remainingControllers = SubPages.OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel).OfType<ConfigurableLightingControllerViewModel>();
			foreach (var controller in remainingControllers)
			{
				if (!controller.Connected)
				{
					continue;
				}

				// Matching is by Id, so every connected controller with the same Id as the removed
				// one is disconnected.
				if (controller.Id != removeVm.Id)
				{
					continue;
				}

				controller.Disconnect();
			}
		}

	    private void AddLightingController(ILightingDeviceFindResult lightingDeviceFindResult)
	    {
		    // A device counts as already listed when a lighting controller with the same IP
		    // address exists; MAC address and serial number are not compared.
		    if (SubPages.OfType<UpdateDeviceViewModel>().Any(x => x.DeviceType == DeviceType.LightingController && x.IpAddress == lightingDeviceFindResult.IpAddress))
			    return; //Already added.

		    // The MAC address serves as the device address and the firmware version as the
		    // software version.
		    var deviceInformation = new CustomDeviceInformation
		    {
			    DeviceType = DeviceType.LightingController,
			    SoftwareVersion = lightingDeviceFindResult.FirmwareVersion,
			    Address = lightingDeviceFindResult.MacAddress
		    };
		    var controller = UpdateDeviceViewModel
			    .MakeBuilder(deviceInformation)
			    .SetUnassignDeviceCommand(UnassignCommand)
			    .SetMacAddress(lightingDeviceFindResult.MacAddress)
			    .SetIpAddress(lightingDeviceFindResult.IpAddress)
			    .Build();

		    // Serial and name are copied only when the builder produced a lighting controller view
		    // model.
		    if (controller.ConfigurableDeviceViewModel is ConfigurableLightingControllerViewModel lightingController)
		    {
			    lightingController.SerialNumber = lightingDeviceFindResult.Serial;
			    lightingController.DeviceName = lightingDeviceFindResult.Name;
		    }

		    // Hands off to the public overload, which subscribes to changes, adds to SubPages and
		    // raises the notices.
		    AddLightingController(controller);
	    }

	    private void UpdateDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
	    {
		    // Only a replaced ConfigurableDeviceViewModel triggers the count notices; other
		    // property changes on the device are ignored here.
		    if (e.PropertyName == GetPropertyName<UpdateDeviceViewModel>(c => c.ConfigurableDeviceViewModel))
		    {
			    OnPropertyChanged(c => c.ConnectedControllers);
			    OnPropertyChanged(c => c.CanManuallyTriggerShows);
		    }
	    }
    }
}
