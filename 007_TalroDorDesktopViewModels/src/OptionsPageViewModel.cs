/*
 * Builds the options tab: a fixed set of settings sub-pages, two of them gated by license
 * features, filled from stored system information and computer settings at construction and
 * written back when the tab is unloaded. A USB monitor started on a pool thread reports connected
 * devices. Each connection may register the device's communicator, then adds an update-device
 * sub-page, either inside the CCM devices page or directly in SubPages. Connection-lost events
 * remove those pages again, and detection status events keep a non-negative count of devices being
 * detected. Dispose stops the monitor, unsubscribes the handlers and disposes every sub-page.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using TalroDor.Common.EventArguments;
using TalroDor.Common.Services;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.RS485.Target;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;
using ISystemInformationService = TalroDor.Data.Services.ISystemInformationService;
using TalroDor.Data.Services;
using PelbeNo.IO.Ports;
using TalroDor.Common.Enums;
using TalroDor.Desktop.ViewModels.Interfaces;

namespace TalroDor.Desktop.ViewModels
{
    public class OptionsPageViewModel : IcePageViewModel<OptionsPageViewModel>
    {
        /// <summary>
        /// Static, so it is shared by every instance and never reset; each non-CCM device page gets
        /// the current value as its Order, starting at 0 and rising by one per page.
        /// </summary>
        private static int _order;
        /// <summary>
        /// Static flag so old matches are pruned at most once per process, on the first PageLoaded
        /// of any instance.
        /// </summary>
        private static bool _clearedOldMatches = false;
        #region Dependency

        /// <summary>
        /// Service used to persist or retrieve <see cref="SystemInformation"/> information.
        /// </summary>
        protected ISystemInformationService SystemInformationService { get; }
        protected IUsbDeviceMonitor UsbDeviceMonitor { get; }
        protected IFentetroCommunicatorCollectionService FentetroCommunicatorCollectionService { get; }
        protected IMatchService MatchService { get; }
        #endregion

        /// <summary>
        /// Resolved during field initialization, before the constructor body runs; used only to
        /// report failed device connections.
        /// </summary>
        private readonly INotificationService _notificationService = PelbeNo.Common.Container.GetObject<INotificationService>();

        public OptionsPageViewModel() : base(DisplayResources.Options, IcePageType.Tab)
        {
            UsbDeviceMonitor = Container.GetObject<IUsbDeviceMonitor>();
            SystemInformationService = Container.GetObject<ISystemInformationService>();
            FentetroCommunicatorCollectionService = Container.GetObject<IFentetroCommunicatorCollectionService>();
            MatchService = Container.GetObject<IMatchService>();
            
            // SubPages must exist before InitializeSubPagesOptions adds the fixed pages to it.
            SubPages = new System.Collections.ObjectModel.ObservableCollection<IIceSubPageViewModel>();
            EventHub.Subscribe<UsbDeviceDetectionStatusEventArgs>(OnUsbDeviceDetectionStatusChanged);
            EventHub.Subscribe<FailedToConnectToDeviceEventArgs>(OnFailedToConnectToDeviceEventArgs);

            // The canExecute lambda reads CanRefreshUsbDevices, which is set to true on the next
            // line, so the command starts enabled.
            RefreshUsbDevicesCommand = new RelayCommand((p) => RefreshUsbDevices(), (p) => CanRefreshUsbDevices);
            CanRefreshUsbDevices = true;

            // Must run before the two load calls, which call into GlobalSettingsViewModel and
            // EquipmentOptionsViewModel; those properties are only assigned here.
            InitializeSubPagesOptions();
            LoadSystemInformation();
            LoadComputerSettings();

            // The monitor starts off the constructor's thread, so the constructor returns without
            // waiting for it. The DeviceConnected and connection-lost handlers are attached only
            // when that work item runs.
            ThreadPool.QueueUserWorkItem(c => StartUsbMonitor());
        }

        /// <summary>
        /// Triggers the manual process of refreshing the usb devices and sets a timer for 6 seconds.
        /// </summary>
        private void RefreshUsbDevices()
        {
            // Guards direct calls; the command is also disabled through its canExecute while the
            // flag is false.
            if (!CanRefreshUsbDevices)
                return;

            // The flag is cleared on the calling thread before the work is queued, so a second
            // click is refused at once. It is set back only after the refresh plus a 6-second
            // sleep on the pool thread, which gives a cooldown.
            CanRefreshUsbDevices = false;
            ThreadPool.QueueUserWorkItem(state =>
                                            {
                                                if (UsbDeviceMonitor != null)
                                                {
                                                    UsbDeviceMonitor.RefreshDevices();
                                                }
                                                Thread.Sleep(TimeSpan.FromSeconds(6));
                                                CanRefreshUsbDevices = true;
                                                // The flag changes on a pool thread, so bound
                                                // controls are told to re-query canExecute.
                                                RelayCommand.FireCanExecuteChanged();
                                            });
        }

        /// <summary>
        /// SubPages
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<IIceSubPageViewModel> SubPages
        {
            get => GetValue<System.Collections.ObjectModel.ObservableCollection<IIceSubPageViewModel>>(c => c.SubPages);
            set => SetValue(c => c.SubPages, value);
        }


        /// <summary>
        /// SelectedSubPage
        /// </summary>
        public IIceSubPageViewModel SelectedSubPage
        {
            get => GetValue<IIceSubPageViewModel>(c => c.SelectedSubPage);
            set => SetValue(c => c.SelectedSubPage, value);
        }

        /// <summary>
        /// RefreshUsbDevicesCommand
        /// </summary>
        public ICommand RefreshUsbDevicesCommand
        {
            get => GetValue<ICommand>(c => c.RefreshUsbDevicesCommand);
            set => SetValue(c => c.RefreshUsbDevicesCommand, value);
        }

        /// <summary>
        /// CanRefreshUsbDevices
        /// </summary>
        public bool CanRefreshUsbDevices
        {
            get => GetValue<bool>(c => c.CanRefreshUsbDevices);
            set => SetValue(c => c.CanRefreshUsbDevices, value);
        }



        /// <summary>
        /// Direct references to the fixed sub-pages, used for loading, saving and device routing.
        /// LightingDevicesPageViewModel and PointOfSaleOptionsViewModel stay null when their
        /// license feature is off.
        /// </summary>
        private RfidDevicesPageViewModel RfidDevicesPageViewModel { get; set; }
        private CcmDevicesPageViewModel CcmDevicesPageViewModel { get; set; }
        private EquipmentOptionsViewModel EquipmentOptionsViewModel { get; set; }
        private GlobalSettingsViewModel GlobalSettingsViewModel { get; set; }
        private PointOfSaleOptionsViewModel PointOfSaleOptionsViewModel { get; set; }
        private LightingDevicesPageViewModel LightingDevicesPageViewModel { get; set; }

        /// <summary>
        /// The number of usb devices that are being detected.
        /// </summary>
        public double UsbDevicesInDetection
        {
            get => GetValue<double>(c => c.UsbDevicesInDetection);
            set => SetValue(c => c.UsbDevicesInDetection, value);
        }
        /// <summary>
        /// True while DeleteOldMatches runs on the pool thread queued in PageLoaded.
        /// </summary>
        public bool IsPruningDatabase
        {
            get => GetValue<bool>(c => c.IsPruningDatabase);
            set => SetValue(c => c.IsPruningDatabase, value);
        }

        #region Page

        /// <summary>
        /// The selected sub-page is unloaded first, then system information and computer settings
        /// are saved, so leaving the tab persists edits made on the sub-pages.
        /// </summary>
        public override void PageUnloaded()
        {
            base.PageUnloaded();
            SelectedSubPage?.PageUnloaded();

            SaveSystemInformation();
            SaveComputerSettings();
        }
        public override void PageLoaded()
        {
            base.PageLoaded();

            if (!_clearedOldMatches)
            {
                // The flag is set before the work is queued, so a later load cannot start a second
                // pruning pass while the first is still running.
                _clearedOldMatches = true;
                ThreadPool.QueueUserWorkItem(s =>
                {
                    IsPruningDatabase = true;
                    MatchService.DeleteOldMatches();
                    IsPruningDatabase = false;
                });
            }

            SelectedSubPage?.PageLoaded();
        }

        #endregion

        /// <summary>
        /// Each fixed page gets an Order (100 to 600 in steps of 100) and a ChangeSubPageCommand
        /// that selects that page. Pages are added in that order, with Lighting at 400 and
        /// PointOfSale at 500 only present when their feature is enabled.
        /// </summary>
        private void InitializeSubPagesOptions()
        {
            var facilityId = LicenseProvider.GetCustomer().FacilityId;

            GlobalSettingsViewModel = new GlobalSettingsViewModel
                                      {
                                          Order = 100
                                      };
            GlobalSettingsViewModel.ChangeSubPageCommand = new RelayCommand((p) => SelectedSubPageChanged(GlobalSettingsViewModel));
            SubPages.Add(GlobalSettingsViewModel);

            EquipmentOptionsViewModel = new EquipmentOptionsViewModel
                                        {
                                            Order = 200
                                        };

            EquipmentOptionsViewModel.ChangeSubPageCommand = new RelayCommand((p) => SelectedSubPageChanged(EquipmentOptionsViewModel));
            SubPages.Add(EquipmentOptionsViewModel);

            CcmDevicesPageViewModel = new CcmDevicesPageViewModel
                                      {
                                          Order = 300
                                      };
            CcmDevicesPageViewModel.ChangeSubPageCommand = new RelayCommand((p) => SelectedSubPageChanged(CcmDevicesPageViewModel));
            SubPages.Add(CcmDevicesPageViewModel);

            if(LicenseProvider.IsFeatureEnabled("Shows"))
            {
                LightingDevicesPageViewModel = new LightingDevicesPageViewModel()
                {
                    Order = 400
                };
                LightingDevicesPageViewModel.ChangeSubPageCommand = new RelayCommand((p) => SelectedSubPageChanged(LightingDevicesPageViewModel));
                SubPages.Add(LightingDevicesPageViewModel);
            }

            if (LicenseProvider.IsFeatureEnabled("PointOfSales"))
            {
                PointOfSaleOptionsViewModel = new PointOfSaleOptionsViewModel()
                {
                    Order = 500
                };
                PointOfSaleOptionsViewModel.ChangeSubPageCommand = new RelayCommand((p) => SelectedSubPageChanged(PointOfSaleOptionsViewModel));
                SubPages.Add(PointOfSaleOptionsViewModel);
            }

            RfidDevicesPageViewModel = new RfidDevicesPageViewModel
                                       {
                                           Order = 600
                                       };
            RfidDevicesPageViewModel.ChangeSubPageCommand = new RelayCommand((p) => SelectedSubPageChanged(RfidDevicesPageViewModel));
            SubPages.Add(RfidDevicesPageViewModel);


            // Selects the global settings page, which also calls its PageLoaded. No
            // PageNavigationEventArgs is published for this initial selection.
            SelectedSubPageChanged(GlobalSettingsViewModel, publishNavigationChange: false);
        }

        private void LoadSystemInformation()
        {
            // A single read is shared by both pages.
            var systemInformation = SystemInformationService.GetSystemInformation();

            GlobalSettingsViewModel.LoadSystemInformation(systemInformation);
            EquipmentOptionsViewModel.LoadSystemInformation(systemInformation);
        }
        /// <summary>
        /// Reads a fresh copy, lets the equipment page and then the global page write their values
        /// into it, and saves once. If both pages write the same field, the global page's value is
        /// the one saved.
        /// </summary>
        private void SaveSystemInformation()
        {
            var systemInformation = SystemInformationService.GetSystemInformation();

            EquipmentOptionsViewModel.UpdateSystemInformation(systemInformation);
            GlobalSettingsViewModel.UpdateSystemInformation(systemInformation);

            SystemInformationService.SaveSystemInformation(systemInformation);
        }

        private void LoadComputerSettings()
        {
            var computerSettings = LicenseProvider.GetComputerSettings();

            GlobalSettingsViewModel.LoadComputerSettings(computerSettings);
        }
        /// <summary>
        /// Settings are read on the calling thread. The global page's update and the web API upload
        /// run on a pool thread, so PageUnloaded returns before the upload finishes.
        /// </summary>
        private void SaveComputerSettings()
        {
            var computer = LicenseProvider.GetComputerSettings();

            ThreadPool.QueueUserWorkItem(async x =>
                {
                    GlobalSettingsViewModel.UpdateComputerSettings(computer);
                    await WebApiService.UpdateFacilityComputer(computer);
                });
        }

        private void StartUsbMonitor()
        {
            EventHub.Subscribe<DeviceConnectionLostEventArgs>(OnDeviceConnectionLost);
            UsbDeviceMonitor.DeviceConnected += UsbDeviceMonitorOnDeviceConnected;
            UsbDeviceMonitor.StartMonitor();
        }

        /// <summary>
        /// Runs on the monitor's thread. A CCM is registered in the communicator collection under
        /// its address. A Target's serial communicator becomes the static
        /// TargetCommand.Communicator and gets a TargetMessageFactory. Other types only get a page.
        /// </summary>
        private void UsbDeviceMonitorOnDeviceConnected(object sender, UsbDeviceConnectedEventArgs e)
        {
            switch (e.DeviceSoftwareInformation.DeviceType)
            {
                case DeviceType.CCM:
                    FentetroCommunicatorCollectionService.Add(DeviceType.CCM, e.SerialPortCommunicator,
                        e.DeviceSoftwareInformation.Address);
                    EventHub.Publish(new UsbCcmConnectedEventArgs(true, e.DeviceSoftwareInformation));
                    break;
                case DeviceType.Target:
                    TargetCommand.Communicator = e.SerialPortCommunicator;
                    e.SerialPortCommunicator.ChangeMessageFactory(new TargetMessageFactory());
                    EventHub.Publish(new TargetAdapterChangedEventArgs(true, e.SerialPortCommunicator));
                    break;
            }

          
            AddUpdateDevicePage(e);
        }

        /// <summary>
        /// Target devices use the dedicated TargetUpdateDeviceViewModel. HID scoreboards and volume
        /// boards are built with the HID communicator, and every other type with the serial port
        /// communicator.
        /// </summary>
        private void AddUpdateDevicePage(UsbDeviceConnectedEventArgs usbDeviceConnectedArgs) 
        { 
            UpdateDeviceViewModel updateDevice;

            switch (usbDeviceConnectedArgs.DeviceSoftwareInformation.DeviceType)
            {
                case DeviceType.Target:
                    updateDevice = new TargetUpdateDeviceViewModel(usbDeviceConnectedArgs.DeviceSoftwareInformation,
                                                                 usbDeviceConnectedArgs.SerialPortCommunicator);
                    break;
                case DeviceType.ScoreboardHid:
                case DeviceType.VolumeBoardHid:
                         updateDevice = UpdateDeviceViewModel.MakeBuilder(usbDeviceConnectedArgs.DeviceSoftwareInformation)
                        .SetUsbHidCommunicator(usbDeviceConnectedArgs.HidCommunicator)
                        .Build();
                    break;
                default:
                         updateDevice = UpdateDeviceViewModel.MakeBuilder(usbDeviceConnectedArgs.DeviceSoftwareInformation)
                        .SetSerialPortCommunicator(usbDeviceConnectedArgs.SerialPortCommunicator)
                        .Build();
                    break;
            }
            // Check if CCM device
            if (usbDeviceConnectedArgs.DeviceSoftwareInformation.DeviceType == DeviceType.CCM)
            {
                // A CCM page reuses the CCM devices page's command, so activating it selects the
                // CCM devices page rather than the device page itself.
                updateDevice.ChangeSubPageCommand = CcmDevicesPageViewModel.ChangeSubPageCommand;
                CcmDevicesPageViewModel.AddCcm(updateDevice);
            }
            else
            {
                // SubPages is an observable collection shown by the view, so non-CCM pages are
                // added and numbered on the UI thread.
                UiThread.Invoke(() =>
                         {
                             RelayCommand relayCommand = new RelayCommand((p) => SelectedSubPageChanged(updateDevice));
                             updateDevice.ChangeSubPageCommand = relayCommand;
                             updateDevice.Order = _order++;
                             SubPages.Add(updateDevice);
                         });
            }

            // Selecting here unloads the current sub-page and publishes a navigation event.
            if (ShouldAutoSelect(usbDeviceConnectedArgs.DeviceSoftwareInformation.DeviceType))
            {
                SelectedSubPageChanged(updateDevice);
            }
        }

        /// <summary>
        /// CCM pages are looked up by COM port inside the CCM devices page, then removed together
        /// with their communicator. Other pages are matched by COM port or by HID communicator,
        /// depending on which flag the event sets.
        /// </summary>
        private void OnDeviceConnectionLost(DeviceConnectionLostEventArgs e)
        {
            UpdateDeviceViewModel device;
            if (e.DeviceType == DeviceType.CCM)
            {
                device = CcmDevicesPageViewModel.SubPages.OfType<UpdateDeviceViewModel>().FirstOrDefault(x => x.ComPort == e.ComPort);
                if (device != null)
                {
                    CcmDevicesPageViewModel.RemoveCcm(device);
                    FentetroCommunicatorCollectionService.Remove(device.SerialPortCommunicator);
                }
            }
            else
            {
                device = SubPages.OfType<UpdateDeviceViewModel>().FirstOrDefault(p => ((e.IsComDevice && p.ComPort == e.ComPort) || (e.IsHidDevice && p.UsbHidCommunicator == e.UsbHidCommunicator)));
                if (device != null)
                {
                    SubPages.RemoveOnUi(device);

                    // The property is assigned directly rather than through
                    // OnSelectedSubPageChanged, so neither page gets PageUnloaded or PageLoaded
                    // here.
                    if (SelectedSubPage == device)
                        SelectedSubPage = EquipmentOptionsViewModel;
                }
            }
        }

        /// <summary>
        /// Lists the device types that get a page without taking focus. For example, a Target
        /// connection returns false, while any type not listed returns true and its page is
        /// selected.
        /// </summary>
        private bool ShouldAutoSelect(DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.CCM:
                case DeviceType.Target:
                case DeviceType.ScoreboardHid:
                case DeviceType.VolumeBoardHid:
                case DeviceType.BackstepHid:
                case DeviceType.CasioScoreboardCommunicatorAdapter:
                case DeviceType.WalkOut:
                case DeviceType.WalkOutVoice:
                    return false;
                default:
                    return true;
            }
        }

        private void OnSelectedSubPageChanged(IIceSubPageViewModel subPageViewModel)
        {
            // Reselecting the current page does nothing, which avoids a second PageLoaded.
            if (SelectedSubPage == subPageViewModel)
                return;

            // The old page is unloaded before the property changes and the new one is loaded
            // after. A null selection is allowed and simply skips either step.
            if (SelectedSubPage != null)
                SelectedSubPage.PageUnloaded();

            SelectedSubPage = subPageViewModel;

            if (SelectedSubPage != null)
                SelectedSubPage.PageLoaded();
        }

        private void SelectedSubPageChanged(IIceSubPageViewModel subPageViewModel, bool publishNavigationChange = true)
        {
            OnSelectedSubPageChanged(subPageViewModel);

            // Published with the resulting selection, even when OnSelectedSubPageChanged returned
            // early because the page was already selected.
            if (publishNavigationChange)
                EventHub.Publish(new PageNavigationEventArgs(this, SelectedSubPage, PageNavigationFunction.PageSelected));

        }

        #region Dispose
        /// <summary>
        /// Unsubscribes events and calls PageUnloaded on subpages.
        /// </summary>
        /// <param name="disposing">True in this method.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The monitor is stopped before its handler is detached and the monitor is disposed.
            UsbDeviceMonitor.StopMonitor();
            UsbDeviceMonitor.DeviceConnected -= UsbDeviceMonitorOnDeviceConnected;
            UsbDeviceMonitor.Dispose();

            if (EventHub != null)
            {
                EventHub.Unsubscribe<DeviceConnectionLostEventArgs>(OnDeviceConnectionLost);
                EventHub.Unsubscribe<UsbDeviceDetectionStatusEventArgs>(OnUsbDeviceDetectionStatusChanged);
            }

            EventHub?.Unsubscribe<FailedToConnectToDeviceEventArgs>(OnFailedToConnectToDeviceEventArgs);

            if (SelectedSubPage != null)
                SelectedSubPage.PageUnloaded();

            // Disposes every page in SubPages, including device pages added at runtime.
            foreach (IIceSubPageViewModel subpage in SubPages)
            {
                subpage.Dispose();
            }
        }
        private void OnUsbDeviceDetectionStatusChanged(UsbDeviceDetectionStatusEventArgs obj)
        {
            // Any status other than Detected counts as a decrement.
            if (UsbDeviceDetectionStatus.Detected.Equals(obj.Status))
            {
                IncrementDetected();
            }
            else
            {
                DecrementDetected();
            }
        }
        /// <summary>
        /// Shows the same error message whatever the event carries.
        /// </summary>
        private void OnFailedToConnectToDeviceEventArgs(FailedToConnectToDeviceEventArgs obj)
        {
            _notificationService.Error(DisplayResources.UnableToCommunicateWithConnectedDevice);
        }

        private void IncrementDetected()
        {
            UsbDevicesInDetection++;
        }
        private void DecrementDetected()
        {
            UsbDevicesInDetection--;
            // Clamps the count, so an extra non-Detected event takes 0 to -1 and then back to 0.
            if (UsbDevicesInDetection < 0)
            {
                UsbDevicesInDetection = 0;
            }
        }
        #endregion
    }
}
