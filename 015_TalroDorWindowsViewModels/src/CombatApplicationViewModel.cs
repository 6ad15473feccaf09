/*
 * Builds and runs the main window's view model: it holds the page view models, groups the menu
 * pages into navigation categories and keeps the navigation menu locked while a live match is on
 * screen. The constructor runs a fixed order of steps. It logs in to the web API, loads system
 * information, creates the commands and the fixed pages, subscribes to connection-lost events,
 * loads recent matches on a background worker, and then starts USB monitoring and the shooting
 * gallery TCP services. When a USB device connects, the code opens an update-device page for it,
 * gives its communicator the matching message factory and announces the device on the EventHub.
 * When a device is lost, the code closes that page and announces the loss. OnClosed undoes the
 * monitoring, the subscriptions and the services, and saves whether the tutorials were watched.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using TalroDor.Common.Services;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Web.Common.Enums;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.RS485.Target;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Services;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Common.Languages;
using TalroDor.Data.Services;
using TalroDor.Common.Helpers;
using TalroDor.Common.EventArguments;

using Container = PelbeNo.Common.Container;
using DeviceConnectionEventArgs = TalroDor.Windows.ViewModels.EventArguments.DeviceConnectionEventArgs;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The fixed pages must exist before matches or devices arrive. The USB handler looks up
    /// TargetMatchSetupPageViewModel with First(), and the match loader switches to setup pages by
    /// type.
    /// </summary>
    public sealed class CombatApplicationViewModel : ApplicationViewModel<CombatApplicationViewModel, TalroDorPageViewModel>
    {
        #region Fields

        private readonly IApplicationService _applicationService;
        private readonly IMatchService _matchService;
        private readonly IUsbDeviceMonitor _usbDeviceMonitor;
        private readonly IMessageBoxService _messageBoxService;
        private readonly ISystemInformationService _systemInformationService;
        private MatchUploadServiceViewModel _matchUploadServiceViewModel;
        private readonly IShootingGalleryService _shootingGalleryService;
        private readonly IWebApiService _webApiService;
        private readonly ILicenseProvider _licenseProvider;
        /// <summary>
        /// Upper bound on match pages. It limits how many matches are fetched at startup, and
        /// NavigationEvent trims the oldest match page once the count goes above it.
        /// </summary>
        private const int MaxMatches = 5;

        #endregion

        #region Constructor

        /// <summary>
        /// Resolves every service from Container and passes them to the full constructor.
        /// </summary>
        public CombatApplicationViewModel(Version softwareVersion)
            : this(softwareVersion,
                   Container.GetObject<IApplicationService>(),
                   Container.GetObject<IMatchService>(),
                   Container.GetObject<IUsbDeviceMonitor>(),
                   Container.GetObject<IMessageBoxService>(),
                   Container.GetObject<ISystemInformationService>(),
                   Container.GetObject<IShootingGalleryService>(),
                   Container.GetObject<IWebApiService>(),
                   Container.GetObject<ILicenseProvider>())
        {
        }

        /// <summary>
        /// Guards every change to Categories, so that adding and removing pages cannot interleave
        /// on the category list.
        /// </summary>
        private readonly object _categoriesLock = new object();
        public CombatApplicationViewModel(Version softwareVersion, IApplicationService applicationService, IMatchService matchService, IUsbDeviceMonitor usbDeviceMonitor, IMessageBoxService messageBoxService, ISystemInformationService systemInformationService, IShootingGalleryService shootingGalleryService, IWebApiService webApiService, ILicenseProvider licenseProvider)
        {
            _applicationService = applicationService;
            _matchService = matchService;
            _usbDeviceMonitor = usbDeviceMonitor;
            _messageBoxService = messageBoxService;
            _systemInformationService = systemInformationService;
            _shootingGalleryService = shootingGalleryService;
            _webApiService = webApiService;
            _licenseProvider = licenseProvider;

            // This is set before any page is current, so IsLiveMatchSelected is false and the
            // stored value is true.
            ShowNavigation = true;
            SoftwareVersion = softwareVersion;

            // The web API login uses the credentials held by the license provider.
            LoginWebApiService();

            LoadSystemInformation();

            InitializeCommands();

            InitializePageViewModels();

            InitializeEventHubSubscriptions();

            // Matches load asynchronously, so the constructor returns before the match pages are
            // added.
            LoadMatchViewModels();

            StartUsbMonitor();

            _shootingGalleryService.StartTcpServices();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Always false.
        /// </summary>
        public static bool IsInTestMode => false;
        public string TaskbarTitle => DisplayResources.TaskbarTitle;
        public ObservableCollection<NavigationCategoryViewModel> Categories { get { return GetValue(c => c.Categories); } set { SetValue(c => c.Categories, value); } }
        /// <summary>
        /// The stored value is ANDed with !IsLiveMatchSelected(). For example, assigning true while
        /// a running live match is current stores false. ToggleNavigationText is passed along
        /// because its text is derived from this value.
        /// </summary>
        public bool ShowNavigation { get { return GetValue(c => c.ShowNavigation); } set { SetValue(c => c.ShowNavigation, value && !IsLiveMatchSelected(), c => c.ToggleNavigationText); } }
        public string ToggleNavigationText => ShowNavigation ? DisplayResources.HideNavigation : DisplayResources.ShowNavigation;
        public ICommand ToggleNavigationCommand { get { return GetValue(c => c.ToggleNavigationCommand); } set { SetValue(c => c.ToggleNavigationCommand, value); } }
        public bool HasCommandModuleComPort { get { return GetValue(c => c.HasCommandModuleComPort); } set { SetValue(c => c.HasCommandModuleComPort, value); } }
        public Version SoftwareVersion { get { return GetValue(c => c.SoftwareVersion); } set { SetValue(c => c.SoftwareVersion, value); } }
        public Version DatabaseVersion { get { return GetValue(c => c.DatabaseVersion); } set { SetValue(c => c.DatabaseVersion, value); } }
        public ICommand CloseCommand { get { return GetValue(c => c.CloseCommand); } set { SetValue(c => c.CloseCommand, value); } }
        public ICommand AboutCommand { get { return GetValue(c => c.AboutCommand); } set { SetValue(c => c.AboutCommand, value); } }
        public ICommand ShowLoginCommand { get { return GetValue(c => c.ShowLoginCommand); } set { SetValue(c => c.ShowLoginCommand, value); } }
        /// <summary>
        /// Computed from the current pages rather than stored. Add and Delete raise its change
        /// notification, because connecting or closing a CCM update page changes it.
        /// </summary>
        public bool CcmConnected => PageViewModels.OfType<UpdateDevicePageViewModel>().Any(c => c.DeviceType == DeviceType.ZigbeeCommandModuleAdapter || c.DeviceType == DeviceType.ZigbeeCommandModuleMicro);
        public bool WatchedTutorials { get { return GetValue(c => c.WatchedTutorials); } set { SetValue(c => c.WatchedTutorials, value); } }
        /// <summary>
        /// Computed like CcmConnected, and refreshed by Add and Delete for the same reason.
        /// </summary>
        public bool MatchesExist => PageViewModels.OfType<MatchPageViewModel>().Any();
        public ICommand PrintPageCommand { get { return GetValue(c => c.PrintPageCommand); } set { SetValue(c => c.PrintPageCommand, value); } }

        #endregion

        #region Private Methods
       
        private void InitializeCommands()
        {
            CloseCommand = new RelayCommand(p => Close());
            AboutCommand = new RelayCommand(p => ShowAbout());
            ShowLoginCommand = new RelayCommand(p => ShowLogin());
            // The toggle can execute only while no live match is selected, which matches the guard
            // in the ShowNavigation setter.
            ToggleNavigationCommand = new RelayCommand(p => ShowNavigation = !ShowNavigation, p => !IsLiveMatchSelected());
            PrintPageCommand = new RelayCommand(PrintPage);
        }

        /// <summary>
        /// Accepts only a MatchStandardPageViewModel parameter and ignores any other value.
        /// </summary>
        private void PrintPage(object value)
        {
            var page = value as MatchStandardPageViewModel;

            if (page is null)
            {
                return;
            }

            // The page's events are reset and replayed before its state is captured in PrintMatch.
            page.ResetAndExecuteEvents();

            var printMatch = new PrintMatch(page);

            var printPageViewModel = new PrintMatchPageViewModel(printMatch, page);
            // Goes through the overridden ChangePageViewModel, so printing does nothing while a
            // live match is selected.
            ChangePageViewModel(printPageViewModel);
        }

        private void LoginWebApiService()
        {
            var credentials = _licenseProvider.GetCredentials();
            _webApiService.Login(credentials.Username, credentials.Password);
        }

        /// <summary>
        /// DatabaseVersion is parsed from the stored version string. ShowAbout later displays it.
        /// </summary>
        private void LoadSystemInformation()
        {
            if (_systemInformationService == null)
            {
                return;
            }

            var systemInformation = _systemInformationService.GetSystemInformation();
            DatabaseVersion = new Version(systemInformation.Version);
            WatchedTutorials = systemInformation.WatchedTutorials;
        }

        /// <summary>
        /// Re-reads the stored record and changes only WatchedTutorials, so the other fields are
        /// saved as they were read.
        /// </summary>
        private void SaveSystemInformation()
        {
            if (_systemInformationService == null)
            {
                return;
            }

            var systemInformation = _systemInformationService.GetSystemInformation();
            systemInformation.WatchedTutorials = WatchedTutorials;
            _systemInformationService.SaveSystemInformation(systemInformation);
        }

        private void ShowAbout()
        {
            // The message needs both versions, so both services must be present.
            if (_messageBoxService == null || _systemInformationService == null)
            {
                return;
            }

            var message = string.Format(DisplayResources.AboutMessage, SoftwareVersion, DatabaseVersion);

            _messageBoxService.Show(message, DisplayResources.About, CustomMessageBoxButtons.OK, CustomMessageBoxImage.Information);
        }

        private void ShowLogin()
        {
            EventHub.Publish(new ShowLoginEventArgs(CurrentPageViewModel, false));
        }

        private void InitializePageViewModels()
        {
            // Categories must exist before the first Add, because Add files each menu page into a
            // category.
            Categories = new ObservableCollection<NavigationCategoryViewModel>();

            Add(new AdvancedArmoryPageViewModel());
            Add(new SettingsPageViewModel());
            Add(new MatchSetupGameModePageViewModel(false, PelbeNo.Common.Enums.GameModeCategory.TacticalGameMode));
            Add(new MatchSetupCustomPageViewModel(false, PelbeNo.Common.Enums.GameModeCategory.TacticalCustom));
            Add(new MatchSetupGameModePageViewModel(false, PelbeNo.Common.Enums.GameModeCategory.DraveZoGameMode));
            Add(new MatchSetupCustomPageViewModel(false, PelbeNo.Common.Enums.GameModeCategory.DraveZoCustom));

            // A single TargetScorePageViewModel instance is given to the setup page and is also
            // registered as a page of its own, so both refer to the same score page.
            var targetScorePageViewModel = new TargetScorePageViewModel();
            Add(new TargetMatchSetupPageViewModel(targetScorePageViewModel));
            Add(targetScorePageViewModel);

            Add(new ShootingGallerySetupPageViewModel());
            Add(new SessionManagementPageViewModel());
            Add(new EquipmentAssignmentPageViewModel());
            Add(new MatchSetupHighVolumePageViewModel());
            // One ranked setup page is created for each of the four game mode categories. The
            // setup pages above follow the same pattern.
            Add(new SetupRankedMatchPageViewModel(PelbeNo.Common.Enums.GameModeCategory.TacticalGameMode));
            Add(new SetupRankedMatchPageViewModel(PelbeNo.Common.Enums.GameModeCategory.TacticalCustom));
            Add(new SetupRankedMatchPageViewModel(PelbeNo.Common.Enums.GameModeCategory.DraveZoGameMode));
            Add(new SetupRankedMatchPageViewModel(PelbeNo.Common.Enums.GameModeCategory.DraveZoCustom));
            Add(new ReportABugPageViewModel());
            Add(new TutorialsPageViewModel());
            Add(new LoginPageViewModel());
        }

        private void InitializeEventHubSubscriptions()
        {
            // Without an EventHub, connection-lost events are never handled. OnClosed unsubscribes
            // with the same check.
            if (EventHub != null)
            {
                EventHub.Subscribe<DeviceConnectionLostEventArgs>(OnDeviceConnectionLost);
            }
        }

        private void StartUsbMonitor()
        {
            // The handler is attached before StartMonitor, so any connection the monitor reports
            // once it starts reaches it.
            _usbDeviceMonitor.DeviceConnected += UsbDeviceMonitorOnDeviceConnected;
            _usbDeviceMonitor.StartMonitor();
        }

        private void LoadMatchViewModels()
        {
            var matchesWorker = new BackgroundWorker();
            matchesWorker.DoWork += MatchesWorkerOnDoWork;
            matchesWorker.RunWorkerCompleted += MatchesWorkerOnRunWorkerCompleted;
            matchesWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread. It fetches up to MaxMatches matches, drops FMAS matches and
        /// builds the page view models there. For example, five fetched matches with one FMAS match
        /// give four pages.
        /// </summary>
        private void MatchesWorkerOnDoWork(object sender, DoWorkEventArgs args)
        {
            var matches = _matchService.GetMatches(MaxMatches).ToList();
            args.Result = matches.Where(x => x.MatchType != MatchType.FMAS)
                .Select(m => new MatchStandardPageViewModel(m))
                .ToList();
        }

        private void MatchesWorkerOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            // The result is the list built in MatchesWorkerOnDoWork.
            var matchPageViewModels = (List<MatchStandardPageViewModel>)args.Result;

            if (matchPageViewModels.Any())
            {
                // Pages are added newest first by Created. Each Add marshals its category update
                // to the UI thread.
                foreach (MatchStandardPageViewModel matchPageViewModel in matchPageViewModels.OrderByDescending(p => p.Created))
                {
                    Add(matchPageViewModel);
                }

                // Last() reads the list in the order the service returned it, not in the Created
                // ordering used for adding.
                var lastMatchPageViewModel = matchPageViewModels.Last();

                switch (lastMatchPageViewModel.MatchType)
                {
                    // A Custom match opens the custom setup page, and a RankedMatch opens the
                    // ranked setup page. Other match types leave the current page unchanged.
                    case MatchType.Custom:
                        ChangePageViewModelToDefaultPage<MatchSetupCustomPageViewModel>();
                        break;
                    case MatchType.RankedMatch:
                        ChangePageViewModelToDefaultPage<SetupRankedMatchPageViewModel>();
                        break;
                }
            }

            // The upload service view model is created whether or not any match was loaded.
            _matchUploadServiceViewModel = new MatchUploadServiceViewModel(60);
        }

        /// <summary>
        /// Opens the first visible page of type TEntity. If no such page is visible, it opens the
        /// first visible page of any type.
        /// </summary>
        private void ChangePageViewModelToDefaultPage<TEntity>() where TEntity : class, TalroDorPageViewModel
        {
            var page = PageViewModels.OfType<TEntity>().FirstOrDefault(x => x.IsVisible);

            var viewModel = page == null ?
                PageViewModels.FirstOrDefault(x => x.IsVisible) :
                (TalroDorPageViewModel)page;

            ChangePageViewModel(viewModel);
        }

        private void AddCategoryPage(TalroDorPageViewModel page)
        {
            // Pages with ShowInMenu set to false are never placed in a category.
            if (!page.ShowInMenu)
            {
                return;
            }

            UiThread.Invoke(() =>
            {
                lock (_categoriesLock)
                {
                    // Categories are matched by name against the page's PageCategory.
                    NavigationCategoryViewModel categoryViewModel = Categories.FirstOrDefault(c => c.Name == page.PageCategory);

                    if (categoryViewModel == null)
                    {
                        categoryViewModel = new NavigationCategoryViewModel(page.PageCategory);
                        Categories.Add(categoryViewModel);
                        // The list is rebuilt, sorted by Index, and assigned to Categories. The
                        // new category object is kept in the rebuilt list, so the page added below
                        // still lands in it.
                        Categories = new ObservableCollection<NavigationCategoryViewModel>(Categories.OrderBy(c => c.Index));
                    }

                    categoryViewModel.Pages.Add(page);
                }
            });
        }

        private void DeleteCategoryPage(TalroDorPageViewModel page)
        {
            UiThread.Invoke(() =>
            {
                lock (_categoriesLock)
                {
                    // The category is found by membership rather than by name. This still works
                    // after PageCategory has changed, when the name no longer matches.
                    NavigationCategoryViewModel categoryViewModel = Categories.FirstOrDefault(c => c.Pages.Contains(page));

                    if (categoryViewModel == null)
                    {
                        return;
                    }

                    categoryViewModel.Pages.Remove(page);
                    // A category left with no pages is removed. The remaining order needs no
                    // re-sort.
                    if (!categoryViewModel.Pages.Any())
                    {
                        Categories.Remove(categoryViewModel);
                    }
                }
            });
        }

        protected override void Add(TalroDorPageViewModel page)
        {
            base.Add(page);
            OnPropertyChanged(c => c.CcmConnected);
            OnPropertyChanged(c => c.MatchesExist);
            // Subscribing here lets a later PageCategory change move the page to another category.
            // Delete removes this handler.
            page.PropertyChanged += PageOnPropertyChanged;
            AddCategoryPage(page);
        }

        protected override void Delete(TalroDorPageViewModel page)
        {
            base.Delete(page);
            OnPropertyChanged(c => c.CcmConnected);
            OnPropertyChanged(c => c.MatchesExist);
            page.PropertyChanged -= PageOnPropertyChanged;
            DeleteCategoryPage(page);
        }

        /// <summary>
        /// While a live match is selected, Select requests are dropped, and Replace becomes Add, so
        /// the live page stays open and the new page is added beside it.
        /// </summary>
        protected override void NavigationEvent(PageNavigationEventArgs args)
        {
            if (IsLiveMatchSelected())
            {
                if (args.Function == PageNavigationFunction.Select)
                {
                    return;
                }

                if (args.Function == PageNavigationFunction.Replace)
                {
                    args = new PageNavigationEventArgs(args.Sender, args.Page, PageNavigationFunction.Add);
                }
            }
            base.NavigationEvent(args);

            // After a Replace, or after a match page is added, the first match page in
            // PageViewModels is deleted once there are more than MaxMatches. For example, a sixth
            // match page removes the first one. Only one page is removed per event.
            if (args.Function == PageNavigationFunction.Replace || (args.Function == PageNavigationFunction.Add && args.Page is MatchPageViewModel))
            {
                var matchViewModels = PageViewModels.OfType<MatchPageViewModel>().ToList();

                if (matchViewModels.Count > MaxMatches)
                {
                    Delete(matchViewModels.First());
                }
            }
        }

        /// <summary>
        /// Does nothing while the current page is a live match. The user cannot leave it until it
        /// ends.
        /// </summary>
        protected override void ChangePageViewModel(TalroDorPageViewModel viewModel)
        {
            if (IsLiveMatchSelected())
            {
                return;
            }

            base.ChangePageViewModel(viewModel);

            // Checked again after the switch: if the new page is live, the menu is hidden until
            // LiveMatchPropertyChanged sees it end.
            if (IsLiveMatchSelected())
            {
                viewModel.PropertyChanged += LiveMatchPropertyChanged;
                ShowNavigation = false;
            }

            if (viewModel is TutorialsPageViewModel)
            {
                // This flag is written to storage by SaveSystemInformation in OnClosed.
                WatchedTutorials = true;
            }
        }

        /// <summary>
        /// Turns the menu back on and detaches itself when a live page ends. Assigning
        /// ShowNavigation true takes effect only once IsLiveMatchSelected has become false.
        /// </summary>
        private void LiveMatchPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is MatchPageViewModel matchPageViewModel)
            {
                // For a match page, the live period ends when IsLiveMatch turns false.
                if (e.PropertyName == GetPropertyName<MatchPageViewModel>(c => c.IsLiveMatch) && !matchPageViewModel.IsLiveMatch)
                {
                    ShowNavigation = true;
                    matchPageViewModel.PropertyChanged -= LiveMatchPropertyChanged;
                }
            }

            // This case tests CurrentPageViewModel, not the sender, and reacts when IsComplete
            // becomes true.
            if (CurrentPageViewModel is MatchHighVolumePageViewModel matchHighVolumePageViewModel)
            {
                if (e.PropertyName == GetPropertyName<MatchHighVolumePageViewModel>(c => c.IsComplete) && matchHighVolumePageViewModel.IsComplete)
                {
                    ShowNavigation = true;
                    matchHighVolumePageViewModel.PropertyChanged -= LiveMatchPropertyChanged;
                }
            }

            if (sender is TargetScorePageViewModel targetScorePageViewModel)
            {
                if (e.PropertyName == GetPropertyName<TargetScorePageViewModel>(c => c.IsLiveMatchSelected) && !targetScorePageViewModel.IsLiveMatchSelected)
                {
                    ShowNavigation = true;
                    targetScorePageViewModel.PropertyChanged -= LiveMatchPropertyChanged;
                }
            }
        }

        private void Close()
        {
            _applicationService.Close();
        }

        private void PageOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // On a category change, the page is removed from its old category and filed under the
            // new one.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName<IPageViewModel>(c => c.PageCategory))
            {
                var page = (TalroDorPageViewModel)sender;
                DeleteCategoryPage(page);
                AddCategoryPage(page);
            }
        }

        private void UsbDeviceMonitorOnDeviceConnected(object sender, UsbDeviceConnectedEventArgs e)
        {
            // Any earlier page for the same port or HID communicator is closed first, inside
            // GetUpdateDevicePage.
            var updateDevicePageViewModel = GetUpdateDevicePage(e);
            PageNavigationFunction navigationMode = GetNewDeviceNavigationMode(e.DeviceSoftwareInformation.DeviceType);
            // Navigation happens even when EventHub is null. Only the device set-up below needs
            // the hub.
            NavigationEvent(new PageNavigationEventArgs(this, updateDevicePageViewModel, navigationMode));

            if (EventHub == null)
            {
                return;
            }

            switch (e.DeviceSoftwareInformation.DeviceType)
            {
                // The CCM adapter switches to the Zigbee hail message factory, is registered with
                // the CCM manager, and is marked connected in the pinger before the announcement
                // is published.
                case DeviceType.ZigbeeCommandModuleAdapter:
                    e.SerialPortCommunicator.ChangeMessageFactory(new ZigbeeHailMessageFactory());
                    SerialCommandCenterModuleManager.Instance.AddCcm(e.SerialPortCommunicator);
                    DevicePinger.UpdateCcmStatus(true, e.DeviceSoftwareInformation.Address);
                    EventHub.Publish(new CCMConnectionChangedEventArgs(true, e.DeviceSoftwareInformation, e.SerialPortCommunicator));
                    break;
                // The target sensor becomes the shared TargetCommand communicator and switches to
                // the target message factory.
                case DeviceType.UsbTargetSensor:
                    TargetCommand.Communicator = e.SerialPortCommunicator;
                    e.SerialPortCommunicator.ChangeMessageFactory(new TargetMessageFactory());
                    EventHub.Publish(new TargetAdapterChangedEventArgs(true, e.SerialPortCommunicator));
                    break;
                default:
                    // Other devices are announced with either the HID communicator or the COM
                    // port, depending on the connection type. ZigbeeCommandModuleMicro also takes
                    // this branch.
                    var args = e.IsHidDevice ?
                        new DeviceConnectionEventArgs(e.DeviceSoftwareInformation.DeviceType, e.HidCommunicator) :
                        new DeviceConnectionEventArgs(e.DeviceSoftwareInformation.DeviceType, e.DeviceSoftwareInformation.ComPort);
                    EventHub.Publish(args);
                    break;
            }
        }

        private UpdateDevicePageViewModel GetUpdateDevicePage(UsbDeviceConnectedEventArgs usbDeviceConnectedArgs)
        {
            // A page for the same device is one with the same COM port for a COM device, or the
            // same HID communicator for a HID device. The search runs over a copy of the list.
            var updateDevicePageViewModel = PageViewModels.OfType<UpdateDevicePageViewModel>()
                .ToList()
                .FirstOrDefault(p => (usbDeviceConnectedArgs.IsComDevice && p.ComPort == usbDeviceConnectedArgs.DeviceSoftwareInformation.ComPort) ||
                                     (usbDeviceConnectedArgs.IsHidDevice && p.UsbHidCommunicator == usbDeviceConnectedArgs.HidCommunicator));

            if (updateDevicePageViewModel != null)
            {
                NavigationEvent(new PageNavigationEventArgs(this, updateDevicePageViewModel, PageNavigationFunction.Close));
            }

            switch (usbDeviceConnectedArgs.DeviceSoftwareInformation.DeviceType)
            {
                case DeviceType.UsbTargetSensor:
                    // Needs the TargetMatchSetupPageViewModel registered in
                    // InitializePageViewModels, because First() throws when there is none. The
                    // page is given that setup page's host devices.
                    updateDevicePageViewModel = new TargetUpdateDevicePageViewModel(usbDeviceConnectedArgs.DeviceSoftwareInformation, usbDeviceConnectedArgs.SerialPortCommunicator, PageViewModels.OfType<TargetMatchSetupPageViewModel>().First().AllHostDevices);
                    break;
                case DeviceType.Mag3MRFSensor:
                // These two sensor types are built with the HID communicator. All other types use
                // the serial port communicator.
                case DeviceType.AmpUsbMotionSensor:
                    updateDevicePageViewModel = new UpdateDevicePageViewModel(usbDeviceConnectedArgs.DeviceSoftwareInformation, usbDeviceConnectedArgs.HidCommunicator);
                    break;
                default:
                    updateDevicePageViewModel = new UpdateDevicePageViewModel(usbDeviceConnectedArgs.DeviceSoftwareInformation, usbDeviceConnectedArgs.SerialPortCommunicator);
                    break;
            }

            return updateDevicePageViewModel;
        }

        /// <summary>
        /// The five listed device types open their page alongside the current one. Any other type
        /// replaces the current page, and NavigationEvent turns that into an add while a live match
        /// is selected.
        /// </summary>
        private PageNavigationFunction GetNewDeviceNavigationMode(DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.ZigbeeCommandModuleAdapter:
                case DeviceType.UsbTargetSensor:
                case DeviceType.Mag3MRFSensor:
                case DeviceType.AmpUsbMotionSensor:
                case DeviceType.ZigbeeCommandModuleMicro:
                    return PageNavigationFunction.Add;
                default:
                    return PageNavigationFunction.Replace;
            }
        }

        private void OnDeviceConnectionLost(DeviceConnectionLostEventArgs e)
        {
            // The page is matched the same way as in GetUpdateDevicePage, by COM port or HID
            // communicator.
            var updateDevicePageViewModel = PageViewModels.OfType<UpdateDevicePageViewModel>().FirstOrDefault(p =>
                (e.IsComDevice && p.ComPort == e.ComPort) ||
                (e.IsHidDevice && p.UsbHidCommunicator == e.UsbHidCommunicator));

            if (updateDevicePageViewModel != null)
            {
                NavigationEvent(new PageNavigationEventArgs(this, updateDevicePageViewModel, PageNavigationFunction.Close));
            }

            if (EventHub != null)
            {
                // A Processing detection status is published for every lost device before the
                // per-type announcements.
                EventHub.Publish(new UsbDeviceDetectionStatusEventArgs(UsbDeviceDetectionStatus.Processing));

                // Losing either kind of CCM marks the pinger disconnected with no address and
                // publishes a disconnected CCM event. Losing a target sensor publishes a cleared
                // adapter.
                if (e.DeviceType == DeviceType.ZigbeeCommandModuleAdapter || e.DeviceType == DeviceType.ZigbeeCommandModuleMicro)
                {
                    DevicePinger.UpdateCcmStatus(false, null);
                    EventHub.Publish(new CCMConnectionChangedEventArgs(false));
                }
                else if (e.DeviceType == DeviceType.UsbTargetSensor)
                {
                    EventHub.Publish(new TargetAdapterChangedEventArgs(false, null));
                }
            }
        }

        /// <summary>
        /// A match page counts as live only when IsLiveMatch is true and its state is Ready,
        /// Countdown or Running. For example, a live match in any other state returns false. A
        /// high-volume page counts as live until it is complete. A target score page reports the
        /// answer itself.
        /// </summary>
        private bool IsLiveMatchSelected()
        {
            if (CurrentPageViewModel is MatchPageViewModel mpv)
            {
                return mpv.IsLiveMatch &&
                       (mpv.State == PelbeNo.Common.Enums.MatchPlayState.Ready ||
                        mpv.State == PelbeNo.Common.Enums.MatchPlayState.Countdown ||
                        mpv.State == PelbeNo.Common.Enums.MatchPlayState.Running);
            }

            if (CurrentPageViewModel is MatchHighVolumePageViewModel)
            {
                var m = (MatchHighVolumePageViewModel)CurrentPageViewModel;
                return !m.IsComplete;
            }

            if (CurrentPageViewModel is TargetScorePageViewModel)
            {
                var t = (TargetScorePageViewModel)CurrentPageViewModel;
                return t.IsLiveMatchSelected;
            }

            return false;
        }

        protected override void OnClosed()
        {
            // The monitor is stopped before its handler is detached and it is disposed. The
            // shooting gallery services started in the constructor are disposed next.
            _usbDeviceMonitor.StopMonitor();
            _usbDeviceMonitor.DeviceConnected -= UsbDeviceMonitorOnDeviceConnected;
            _usbDeviceMonitor.Dispose();
            _shootingGalleryService.Dispose();

            if (EventHub != null)
            {
                EventHub.Unsubscribe<DeviceConnectionLostEventArgs>(OnDeviceConnectionLost);
            }

            // Saves WatchedTutorials before the base close logic runs.
            SaveSystemInformation();

            base.OnClosed();
        }

        #endregion
    }
}
