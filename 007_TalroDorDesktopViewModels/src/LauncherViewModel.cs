using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using TalroDor.Common.Services;
using TalroDor.Mobile.Common;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Pipes;
using PelbeNo.Common.Services;
using PelbeNo.Common.Updater;
using PelbeNo.Web.Common.Exceptions;
using PelbeNo.Web.Common.Helpers;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Services;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;
using LicenseFeatureGrouping = TalroDor.Common.Enums.LicenseFeatureGrouping;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public class LauncherViewModel : BaseViewModel<LauncherViewModel>
    {
        #region Constructor

        public LauncherViewModel(string applicationPath,
            IApplicationUpdater launcherUpdater,
            IApplicationUpdater applicationUpdater)
            : this(applicationPath,
                launcherUpdater,
                applicationUpdater,
                Container.GetObject<IMessageBoxService>(),
                Container.GetObject<IApplicationService>(),
                Container.GetObject<IProcessService>(),
                Container.GetObject<ILicenseProvider>(),
                Container.GetObject<TalroDorNewsService>(),
                Container.GetObject<IWebApiService>())
        {
        }

        public LauncherViewModel(string applicationPath,
            IApplicationUpdater launcherUpdater,
            IApplicationUpdater applicationUpdater,
            IMessageBoxService messageBoxService,
            IApplicationService applicationService,
            IProcessService processService,
            ILicenseProvider licenseProvider,
            TalroDorNewsService newsService,
            IWebApiService webApiService)
        {
            _applicationPath = applicationPath;
            _licenseProvider = licenseProvider;
            _messageBoxService = messageBoxService;
            _applicationService = applicationService;
            _processService = processService;
            _newsService = newsService;
            _webApiService = webApiService;

            _launcherUpdater = launcherUpdater;
            _launcherUpdater.StateChangedEvent += LauncherUpdaterStateChangedEvent;
            _applicationUpdater = applicationUpdater;
            _applicationUpdater.StateChangedEvent += ApplicationUpdaterStateChangedEvent;

            _launcherUpdaterProgressTimer = new System.Timers.Timer(250);
            _launcherUpdaterProgressTimer.Elapsed += (sender, args) => UpdateProgressPercentage = _launcherUpdater.ProgressPercentage;

            _applicationUpdaterProgressTimer = new System.Timers.Timer(250);
            _applicationUpdaterProgressTimer.Elapsed += (sender, args) => UpdateProgressPercentage = _applicationUpdater.ProgressPercentage;

            _accountDescriptionHideTimer = new System.Timers.Timer(10000);
            _accountDescriptionHideTimer.Elapsed += (sender, args) => IsAccountDescriptionVisible = false;
            _accountDescriptionHideTimer.AutoReset = false;

            _loginReasonTimer = new System.Timers.Timer(10000);
            _loginReasonTimer.Elapsed += (sender, args) => IsLoginReasonVisible = false;
            _loginReasonTimer.AutoReset = false;

            _advertisementSwitchTimer = new System.Timers.Timer(5 * 1000);
            _advertisementSwitchTimer.Elapsed += (sender, args) => AdvertisementSwitchTimerTick();
            _advertisementSwitchTimer.AutoReset = false;

            IsApplicationVersionDisplayed = true;
            UpdateFailedMessage = DisplayResources.UpdateFailedContactSupport;
            LoginUserDetails = new ConcurrentObservableCollection<UserDetailViewModel>();
            Advertisements = new ObservableCollection<AdvertismentViewModel>();
            PatchNotes = new ConcurrentObservableCollection<PatchReleaseTransportModel>();

            LauncherUpdateViewModel = new LauncherUpdateViewModel(applicationUpdater, ResumeUpdate);
            LauncherUpdateViewModel.OnDisplayStateChange += delegate (LauncherDisplayState ds)
            {
                DisplayState = ds;
            };

            CheckAdminLevel();
            CreateCommands();
            LoadNewsArticles();
            LoadLicense();
            GoOnline();
        }

        #endregion

        #region Properties

        public LauncherDisplayState DisplayState
        {
            get { return GetValue<LauncherDisplayState>(c => c.DisplayState); }
            set
            {
                SetValue(c => c.DisplayState, value, c => c.LaunchApplicationEnabled);
                RelayCommand.FireCanExecuteChanged();
            }
        }
        public LauncherUpdateViewModel LauncherUpdateViewModel
        {
            get { return GetValue(c => c.LauncherUpdateViewModel); }
            set { SetValue(c => c.LauncherUpdateViewModel, value); }
        }

        public string UpdateSkippedWarning => string.Format(DisplayResources.UpdateSkippedFormat, DaysRemainingBeforeLogin.ToString("N1"));
        
        public string UpdateFailedMessage
        {
            get { return GetValue(c => c.UpdateFailedMessage); }
            set { SetValue(c => c.UpdateFailedMessage, value); }
        }

        public bool IsAdministrator
        {
            get { return GetValue(c => c.IsAdministrator); }
            set { SetValue(c => c.IsAdministrator, value); }
        }
        public bool IsOnline
        {
            get { return GetValue(c => c.IsOnline); }
            set { SetValue(c => c.IsOnline, value); }
        }
        public bool IsLoggingIn
        {
            get { return GetValue(c => c.IsLoggingIn); }
            set { SetValue(c => c.IsLoggingIn, value); }
        }

        public bool IsLoggedIn
        {
            get { return GetValue(c => c.IsLoggedIn); }
            set { SetValue(c => c.IsLoggedIn, value); }
        }
        public bool IsPatchNotesVisible
        {
            get { return GetValue(c => c.IsPatchNotesVisible); }
            set { SetValue(c => c.IsPatchNotesVisible, value); }
        }
        public bool IsPatchNotesLoading
        {
            get { return GetValue(c => c.IsPatchNotesLoading); }
            set { SetValue(c => c.IsPatchNotesLoading, value); }
        }

        public ConcurrentObservableCollection<PatchReleaseTransportModel> PatchNotes
        {
            get { return GetValue(c => c.PatchNotes); }
            set { SetValue(c => c.PatchNotes, value); }
        }
        public bool IsUpdateRequired
        {
            get { return GetValue(c => c.IsUpdateRequired); }
            set { SetValue(c => c.IsUpdateRequired, value); }
        }
        public ICommand TogglePatchNotesCommand
        {
            get { return GetValue(c => c.TogglePatchNotesCommand); }
            set { SetValue(c => c.TogglePatchNotesCommand, value); }
        }
        public ICommand LoginCommand
        {
            get { return GetValue(c => c.LoginCommand); }
            set { SetValue(c => c.LoginCommand, value);}
        }
        public ICommand GoOfflineCommand
        {
            get { return GetValue(c => c.GoOfflineCommand); }
            set { SetValue(c => c.GoOfflineCommand, value); }
        }
        public ICommand GoOnlineCommand
        {
            get { return GetValue(c => c.GoOnlineCommand); }
            set { SetValue(c => c.GoOnlineCommand, value); }
        }
        public ICommand SkipUpdateCommand
        {
            get { return GetValue(c => SkipUpdateCommand); }
            set { SetValue(c => c.SkipUpdateCommand, value); }
        }

        public ICommand LogoutCommand
        {
            get { return GetValue(c => c.LogoutCommand); }
            set { SetValue(c => c.LogoutCommand, value); }
        }
        public ICommand OpenTutorialCommand
        {
            get { return GetValue(c => c.OpenTutorialCommand); }
            set { SetValue(c => c.OpenTutorialCommand, value); }
        }
        public ICommand OpenForgotUsernameCommand
        {
            get { return GetValue(c => c.OpenForgotUsernameCommand); }
            set { SetValue(c => c.OpenForgotUsernameCommand, value); }
        }
        public ICommand OpenForgotPasswordCommand
        {
            get { return GetValue(c => c.OpenForgotPasswordCommand); }
            set { SetValue(c => c.OpenForgotPasswordCommand, value); }
        }
        public ICommand SelectAdvertisementCommand
        {
            get { return GetValue(c => c.SelectAdvertisementCommand); }
            set { SetValue(c => c.SelectAdvertisementCommand, value); }
        }
        public ICommand RestartInAdministratorModeCommand
        {
            get { return GetValue(c => c.RestartInAdministratorModeCommand); }
            set { SetValue(c => c.RestartInAdministratorModeCommand, value); }
        }
        public ICommand CancelAdministratorRestartCommand
        {
            get { return GetValue(c => c.CancelAdministratorRestartCommand); }
            set { SetValue(c => c.CancelAdministratorRestartCommand, value); }
        }

        public string LoginUsername
        {
            get { return GetValue(c => c.LoginUsername); }
            set { SetValue(c => c.LoginUsername, value); }
        }
        public string LoginPassword
        {
            get { return GetValue(c => c.LoginPassword); }
            set { SetValue(c => c.LoginPassword, value); }
        }
        public string LoginError
        {
            get { return GetValue(c => c.LoginError); }
            set { SetValue(c => c.LoginError, value); }
        }
        public Guid LoginFacilityId
        {
            get { return GetValue(c => c.LoginFacilityId); }
            set { SetValue(c => c.LoginFacilityId, value); }
        }

        public string CustomerName
        {
            get { return GetValue(c => c.CustomerName); }
            set { SetValue(c => c.CustomerName, value); }
        }
        public ObservableCollection<AdvertismentViewModel> Advertisements
        {
            get { return GetValue(c => c.Advertisements); }
            set { SetValue(c => c.Advertisements, value); }
        }
        public AdvertismentViewModel SelectedAdvertisement
        {
            get { return GetValue(c => c.SelectedAdvertisement); }
            set 
            { 
                SetValue(c => c.SelectedAdvertisement, value);
                if (value != null) value.IsSelected = true;
                _advertisementSwitchTimer.Stop();
                _advertisementSwitchTimer.Start();
            }
        }
        public bool UpdateComplete
        {
            get { return GetValue(c => c.UpdateComplete); }
            set { SetValue(c => c.UpdateComplete, value); }
        }
        public bool UpdateFailed
        {
            get { return GetValue(c => c.UpdateFailed); }
            set { SetValue(c => c.UpdateFailed, value); }
        }
        public bool UpdateSkipped
        {
            get { return GetValue(c => c.UpdateSkipped); }
            set { SetValue(c => c.UpdateSkipped, value); }
        }
        public double UpdateProgressPercentage
        {
            get { return GetValue(c => c.UpdateProgressPercentage); }
            set { SetValue(c => c.UpdateProgressPercentage, value); }
        }
        public string UpdateStatus
        {
            get { return GetValue(c => c.UpdateStatus); }
            set { SetValue(c => c.UpdateStatus, value); }
        }

        public bool LaunchApplicationEnabled => DisplayState == LauncherDisplayState.OfflineUpTodate
            || DisplayState == LauncherDisplayState.UpdateFailed
            || DisplayState == LauncherDisplayState.UpdateSkipped
            || DisplayState == LauncherDisplayState.UpdateComplete;
        
        public ICommand LaunchApplicationCommand
        {
            get { return GetValue(c => c.LaunchApplicationCommand); }
            set { SetValue(c => c.LaunchApplicationCommand, value); }
        }
        public ICommand OpenNewsLinkCommand
        {
            get { return GetValue(c => c.OpenNewsLinkCommand); }
            set { SetValue(c => c.OpenNewsLinkCommand, value); }
        }
        public ICommand OpenManageAccountLinkCommand
        {
            get { return GetValue(c => c.OpenManageAccountLinkCommand); }
            set { SetValue(c => c.OpenManageAccountLinkCommand, value); }
        }
        public ICommand ToggleVersionDisplayCommand
        {
            get { return GetValue(c => c.ToggleVersionDisplayCommand); }
            set { SetValue(c => c.ToggleVersionDisplayCommand, value); }
        }
        public ICommand OpenSignupLinkCommand
        {
            get { return GetValue(c => c.OpenSignupLinkCommand); }
            set { SetValue(c => c.OpenSignupLinkCommand, value); }
        }
        public ICommand ShowAccountDescriptionCommand
        {
            get { return GetValue(c => c.ShowAccountDescriptionCommand); }
            set { SetValue(c => c.ShowAccountDescriptionCommand, value); }
        }
        public ICommand ShowLoginReasonCommand
        {
            get { return GetValue(c => c.ShowLoginReasonCommand); }
            set { SetValue(c => c.ShowLoginReasonCommand, value); }
        }
        public ICommand OpenLinkCommand
        {
            get { return GetValue(c => c.OpenLinkCommand); }
            set { SetValue(c => c.OpenLinkCommand, value); }
        }

        public Version ApplicationVersion => _applicationUpdater.CurrentVersion;
        public Version LauncherVersion => _launcherUpdater.CurrentVersion;
        public bool IsApplicationVersionDisplayed
        {
            get { return GetValue(c => c.IsApplicationVersionDisplayed); }
            set { SetValue(c => c.IsApplicationVersionDisplayed, value, c => c.VersionDisplay); }
        }
        public string VersionDisplay => IsApplicationVersionDisplayed
            ? string.Format(DisplayResources.ApplicationVersionDisplay, ApplicationVersion)
            : string.Format(DisplayResources.LauncherVersionDisplay, LauncherVersion);

        public ConcurrentObservableCollection<CombatNewsArticleViewModel> NewsArticles
        {
            get { return GetValue(c => c.NewsArticles); }
            set { SetValue(c => c.NewsArticles, value); }
        }
        public bool IsLoadingNews
        {
            get { return GetValue(c => c.IsLoadingNews); }
            set { SetValue(c => c.IsLoadingNews, value); }
        }

        public bool IsLicenseActive => GetTimeRemainingOnLicense() > TimeSpan.Zero || _licenseProvider.IsValidOffline();
        public double DaysRemainingBeforeLogin => GetTimeRemainingOnLicense().TotalDays;
        public double DaysRemainingBeforeOfflineInvalid => _licenseProvider.GetValidOfflineTimeRemaining().TotalDays;
        public string DaysRemainingBeforeLoginDisplay => _licenseProvider.IsValidOffline() ? DaysRemainingBeforeOfflineInvalid.ToString("N1") : DaysRemainingBeforeLogin.ToString("N1");

        public bool CanGoOffline => DisplayState == LauncherDisplayState.Login && (IsLicenseActive || CanSkipUpdate) && !IsLoggingIn;
        public bool CanGoOnline => DisplayState == LauncherDisplayState.Offline
            || DisplayState == LauncherDisplayState.OfflineUpTodate;
        public bool CanSkipUpdate => _licenseProvider.CanSkipUpdate() || _licenseProvider.IsValidOffline();
        public bool IsLicenseValidOffline => _licenseProvider.IsValidOffline();

        public bool IsAccountDescriptionVisible
        {
            get { return GetValue(c => c.IsAccountDescriptionVisible); }
            set
            {
                SetValue(c => c.IsAccountDescriptionVisible, value);
                if (value) _accountDescriptionHideTimer.Start();
                else _accountDescriptionHideTimer.Stop();
                RelayCommand.FireCanExecuteChanged();
            }
        }
        public bool IsLoginReasonVisible
        {
            get { return GetValue(c => c.IsLoginReasonVisible); }
            set
            {
                SetValue(c => c.IsLoginReasonVisible, value);
                if (value) _loginReasonTimer.Start();
                else _loginReasonTimer.Stop();
                RelayCommand.FireCanExecuteChanged();
            }
        }
        public int LoginFailCount
        {
            get { return GetValue(c => c.LoginFailCount); }
            set { SetValue(c => c.LoginFailCount, value); }
        }

        public ConcurrentObservableCollection<UserDetailViewModel> LoginUserDetails
        {
            get { return GetValue(c => c.LoginUserDetails); }
            set { SetValue(c => c.LoginUserDetails, value); }
        }

        public bool IsTestServer
        {
#if TEST
            get { return true; }
#else
            get { return false; }
#endif
        }
        #endregion Properties

        void ResumeUpdate()
        {
            _applicationUpdater.Resume();
            DisplayState = LauncherDisplayState.Updating;
        }

        #region Private Methods
        void CheckAdminLevel()
        {
            try
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    WindowsPrincipal principal = new WindowsPrincipal(identity);
                    IsAdministrator = principal.IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
            catch (Exception)
            {
                IsAdministrator = true;
            }
        }

        void CreateCommands()
        {
            GoOfflineCommand = new RelayCommand(param => GoOffline(), param => CanGoOffline);
            GoOnlineCommand = new RelayCommand(param => GoOnline(), param => CanGoOnline);
            SkipUpdateCommand = new RelayCommand(param => SkipUpdate(), param => CanSkipUpdate);
            LoginCommand = new RelayCommand(param => Login(), param => DisplayState == LauncherDisplayState.Login && !IsLoggingIn);
            LogoutCommand = new RelayCommand(param => Logout(), param => IsLoggedIn && DisplayState != LauncherDisplayState.Updating);
            LaunchApplicationCommand = new RelayCommand(param => LaunchApplication(), param => LaunchApplicationEnabled);
            ToggleVersionDisplayCommand = new RelayCommand(param => IsApplicationVersionDisplayed = !IsApplicationVersionDisplayed);
            OpenNewsLinkCommand = new RelayCommand(param => OpenLink(NewsUri));
            OpenManageAccountLinkCommand = new RelayCommand(param => OpenLink(new Uri(string.Format(ManagementLinkFormat, LoginFacilityId))));
            OpenSignupLinkCommand = new RelayCommand(param => OpenLink(SignupUri));
            OpenTutorialCommand = new RelayCommand(param => OpenLink(TutorialUri));
            OpenForgotUsernameCommand = new RelayCommand(param => OpenLink(ForgotUsernameUri));
            OpenForgotPasswordCommand = new RelayCommand(param => OpenLink(ForgotPasswordUri));
            SelectAdvertisementCommand = new RelayCommand(param => SelectAdvertisment(param as AdvertismentViewModel), param => param is AdvertismentViewModel);
            ShowAccountDescriptionCommand = new RelayCommand(param => ShowAccountDescription(), e => !IsAccountDescriptionVisible);
            ShowLoginReasonCommand = new RelayCommand(param => ShowLoginReason(), e => !IsLoginReasonVisible);
            OpenLinkCommand = new RelayCommand(param => OpenLink(param as Uri), e => e is Uri);
            RestartInAdministratorModeCommand = new RelayCommand(param => RestartInAdministratorMode(), param => !IsAdministrator);
            CancelAdministratorRestartCommand = new RelayCommand(param => CancelAdministratorRestart(), param => !IsAdministrator);
            TogglePatchNotesCommand = new RelayCommand(param => TogglePatchNotes());
        }

        private void TogglePatchNotes()
        {
            IsPatchNotesVisible = !IsPatchNotesVisible;
            if (IsPatchNotesVisible) LoadPatchNotes();
        }

        private void LoadPatchNotes()
        {
            if (IsPatchNotesLoading || PatchNotes.Any()) return;
            IsPatchNotesLoading = true;
            ThreadPool.QueueUserWorkItem(async s =>
            {
                var notes = await _webApiService.GetPatchNotes(DeviceType.ICE);
                if(notes != null) await PatchNotes.ClearAndAddRangeOnUi(notes);
                IsPatchNotesLoading = false;
            });
        }

        void UpdateDisplayState()
        {
            if (IsOnline)
            {
                if (IsLoggedIn)
                {
                    if (!IsAdministrator)
                    {
                        DisplayState = LauncherDisplayState.MustRunAsAdmin;
                    }
                    else
                    {
                        if (IsLicenseValidOffline)
                        {
                            DisplayState = LauncherDisplayState.OfflineUpTodate;
                        }
                        else if (IsUpdateRequired)
                        {
                            DisplayState = LauncherDisplayState.RequireUpdate;
                        }
                        else if (UpdateComplete)
                        {
                            DisplayState = LauncherDisplayState.UpdateComplete;
                        }
                        else if (UpdateFailed)
                        {
                            DisplayState = IsLicenseActive ? LauncherDisplayState.UpdateFailed : LauncherDisplayState.Locked;
                        }
                        else if (UpdateSkipped)
                        {
                            DisplayState = IsLicenseActive ? LauncherDisplayState.UpdateSkipped : LauncherDisplayState.SkippingPeriodExpired;
                        }
                        else
                        {
                            StartLauncherUpdate();
                        }
                    }
                }
                else
                {
                    if (IsLicenseValidOffline)
                    {
                        DisplayState = LauncherDisplayState.OfflineUpTodate;
                    }
                    else
                    {
                        DisplayLogin();
                    }
                }
            }
            else
            {
                DisplayState = IsLicenseActive ? LauncherDisplayState.OfflineUpTodate : LauncherDisplayState.Offline;
            }
        }

        private void DisplayLogin()
        {
            UpdateComplete = false;
            UpdateSkipped = false;
            UpdateFailed = false;
            LoginFailCount = 0;
            DisplayState = LauncherDisplayState.Login;
            Login();
        }

        void GoOffline()
        {
            if (!CanGoOffline) return;
            IsOnline = false;
            UpdateDisplayState();
        }

        void GoOnline()
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                DisplayState = LauncherDisplayState.Pinging;
                IsOnline = _applicationUpdater.HasInternet();

                UpdateDisplayState();
            });
        }

        void SkipUpdate()
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                _licenseProvider.UpdateLicenseLastUpdate(DateTime.Now.AddDays(-14));
                OnPropertyChanged(c => c.DaysRemainingBeforeLoginDisplay);

                UpdateDisplayState();
            });
        }

        void Login()
        {
            if (string.IsNullOrWhiteSpace(LoginUsername) || string.IsNullOrWhiteSpace(LoginPassword) || IsLoggingIn) return;

            LoginError = null;

            ThreadPool.QueueUserWorkItem(async a =>
            {
                IsLoggingIn = true;

                try
                {
                    LoginTransportModel loginResult = await
                        _webApiService.LoginAndGetLicenseDetails(LoginUsername, LoginPassword);

                    IsLoggingIn = false;
                    if (loginResult.Success)
                    {
                        IsLoggedIn = true;

                        _licenseProvider.UpdateCredentials(LoginUsername, LoginPassword);
                        _licenseProvider.UpdateCombatLicense(loginResult.LicenseDetails);
                        _licenseProvider.UpdateAdvertisments(loginResult.Advertisments.OrderBy(x => x.Order).Select(x => x.ToAdvertisment()).ToList());
                        _licenseProvider.UpdateFacilityComputer(loginResult.FacilityComputer);
                        _licenseProvider.UpdateFacilityInformation(loginResult.FacilityInformation);
                        LoadLicense();
                    }
                    else
                    {
                        LoginFailCount++;
                        if (LoginFailCount == 3)
                        {
                            ShowAccountDescription();
                        }
                        LoginError = loginResult.Error;
                        RelayCommand.FireCanExecuteChanged();
                    }
                }
                catch (WebServiceException e)
                {
                    IsLoggingIn = false;
                    if (e.StatusCode == 503 )
                    {
                        DisplayState = LauncherDisplayState.Offline;
                    }
                    LoginError = e.Message;
                }
                catch (Exception e)
                {
                    IsLoggingIn = false;
                    LoginError = e.Message;
                    if (e.InnerException != null) LoginError += string.Format("({0}:{1})", e.InnerException.GetType().Name, e.InnerException.Message);
                    ErrorService.Instance.SendException(e, null, "Error on Login");
                }
            }, null);
        }

        void ShowAccountDescription()
        {
            IsAccountDescriptionVisible = true;
            IsLoginReasonVisible = true;
        }

        void ShowLoginReason()
        {
            IsLoginReasonVisible = true;
        }

        private void Logout()
        {
            IsLoggedIn = false;
            LoginPassword = null;

            _licenseProvider.ClearLicense();
            _licenseProvider.UpdateCredentials(LoginUsername, null);
            UpdateDisplayState();
        }

        void StartLauncherUpdate()
        {
            DisplayState = LauncherDisplayState.Updating;
            Thread updateThread = new Thread(o => _launcherUpdater.Update())
            {
                IsBackground = true
            };
            updateThread.Start();
            _launcherUpdaterProgressTimer.Start();
        }

        void StartApplicationUpdate()
        {
            DisplayState = LauncherDisplayState.Updating;
            _applicationUpdaterProgressTimer.Start();
            _applicationUpdater.Update();
        }

        void ForceLauncherRestart()
        {
            ASCIIEncoding asen = new ASCIIEncoding();
            PipeClient client = new PipeClient();
            client.Connect(PipeName);
            client.SendMessage(asen.GetBytes("restart"));
            client.Disconnect();//Disconnect ourself so that the server can shut down if we are closing

            UiThread.Invoke(() =>
            {
                _messageBoxService.Show(DisplayResources.LauncherRestartMessage, DisplayResources.RestartApplicationRequired, CustomMessageBoxButtons.Ok, CustomMessageBoxImage.Information);
                _applicationService.Close();
            });
        }

        void StopTimers()
        {
            _launcherUpdaterProgressTimer.Stop();
            _applicationUpdaterProgressTimer.Stop();
        }

        TimeSpan GetTimeRemainingOnLicense()
        {
            return _licenseProvider.GetTimeRemaining();
        }

        void LauncherUpdaterStateChangedEvent(UpdaterState newState)
        {
            SetUpdateStatus(_launcherUpdater);
            switch (_launcherUpdater.State)
            {
                case UpdaterState.NoInternet:
                    IsOnline = false;
                    StopUpdate();
                    break;
                case UpdaterState.SiteOffline:
                case UpdaterState.Error:
                    UpdateFailed = true;
                    StopUpdate();
                    break;
                case UpdaterState.UpdateComplete:
                    OnPropertyChanged(c => c.LauncherVersion);
                    OnPropertyChanged(c => c.VersionDisplay);
                    StopTimers();
                    UpdateProgressPercentage = _launcherUpdater.ProgressPercentage;
                    ForceLauncherRestart();
                    break;
                case UpdaterState.UpToDate:
                    StopTimers();
                    StartApplicationUpdate();
                    break;
                default:
                    UpdateProgressPercentage = _launcherUpdater.ProgressPercentage;
                    break;
            }
        }

        void ApplicationUpdaterStateChangedEvent(UpdaterState newState)
        {
            SetUpdateStatus(_applicationUpdater);
            switch (_applicationUpdater.State)
            {
                case UpdaterState.Pinging:
                    break;
                case UpdaterState.UpdateComplete:
                case UpdaterState.UpToDate:
                    IsUpdateRequired = false;
                    OnPropertyChanged(c => c.ApplicationVersion);
                    OnPropertyChanged(c => c.VersionDisplay);
                    _licenseProvider.UpdateLicenseLastUpdate(null);
                    UpdateComplete = true;
                    StopUpdate();
                    break;
                case UpdaterState.NoInternet:
                    IsOnline = false;
                    StopUpdate();
                    break;
                case UpdaterState.SiteOffline:
                case UpdaterState.Error:
                    UpdateFailed = true;
                    StopUpdate();
                    break;
                case UpdaterState.UpdateRequired:
                    UiThread.Invoke(() =>
                    {
                        LauncherUpdateViewModel.UpdateVersionNumberChanged();
                        IsUpdateRequired = true;
                        UpdateDisplayState();
                    });
                    break;
            }
            UpdateProgressPercentage = _applicationUpdater.ProgressPercentage;
        }

        bool RequestUpdateAcknowledgement()
        {
            TimeSpan remainingTime = GetTimeRemainingOnLicense();
            if (remainingTime <= TimeSpan.Zero)
            {
                _messageBoxService.Show(DisplayResources.ApplicationUpdateForcedMessage, DisplayResources.ApplicationUpdateSignificantCaption, CustomMessageBoxButtons.Ok, CustomMessageBoxImage.Warning);
                return true;
            }

            string message = DetermineApplicationUpdateMessage(remainingTime);
            return _messageBoxService.Show(message, DisplayResources.ApplicationUpdateSignificantCaption, CustomMessageBoxButtons.YesNo, CustomMessageBoxImage.Warning) == CustomMessageBoxResult.Yes;
        }

        private string DetermineApplicationUpdateMessage(TimeSpan remainingTime)
        {
            if(_applicationUpdater.RequiresDeviceUpdate())
                return string.Format(DisplayResources.ApplicationUpdateSignificantMessage, remainingTime.TotalDays.ToString("N1"));
            else
                return string.Format(DisplayResources.ApplicationUpdateBuildMessage, remainingTime.TotalDays.ToString("N1"));
        }

        void StopUpdate()
        {
            StopTimers();
            UpdateDisplayState();
        }

        void SetUpdateStatus(IApplicationUpdater updater)
        {
            string typeText = updater == _applicationUpdater ? "ICE" : "Launcher";
            switch (updater.State)
            {
                case UpdaterState.NoInternet:
                    UpdateStatus = DisplayResources.NoInternet;
                    break;
                case UpdaterState.SiteOffline:
                    UpdateStatus = DisplayResources.SiteOffline;
                    break;
                case UpdaterState.DownloadingDambuster:
                    UpdateStatus = string.Format(DisplayResources.DownloadingProductInformation, typeText);
                    break;
                case UpdaterState.Downloading:
                case UpdaterState.AuthenticatingToken:
                case UpdaterState.Patching:
                case UpdaterState.FinishingPatch:
                    UpdateStatus = string.Format(DisplayResources.DownloadingFileInformation, typeText);
                    break;
                case UpdaterState.ApplyUpdate:
                    UpdateStatus = string.Format(DisplayResources.DownloadingFiles, typeText, updater.NewVersion);
                    break;
                case UpdaterState.Updating:
                    UpdateStatus = string.Format(DisplayResources.UpdatingFiles, typeText);
                    break;
                case UpdaterState.HandlingCustomActions:
                    UpdateStatus = DisplayResources.ExecutingCustomActions;
                    break;
                case UpdaterState.UpdateComplete:
                    UpdateStatus = string.Format(DisplayResources.UpdateCompleteWithType, typeText);
                    break;
                case UpdaterState.UpToDate:
                    UpdateStatus = DisplayResources.AtLatestVestion;
                    break;
                case UpdaterState.Error:
                    if (updater.Error is IOException)
                    {
                        UpdateFailedMessage = DisplayResources.UpdateFailed;
                        UpdateStatus = String.Format(DisplayResources.UpdateFailedWithType, typeText, DisplayResources.UpdateFailedDisableAntiVirus);
                    }
                    else
                    {
                        UpdateFailedMessage = DisplayResources.UpdateFailedContactSupport;
                        UpdateStatus = String.Format(DisplayResources.UpdateFailedWithType, typeText, updater.Error == null ? DisplayResources.UnknownError : updater.Error.Message);
                    }
                    break;
            }
        }

        void LaunchApplication()
        {
            try
            {
                _processService.StartProcess(_applicationPath, ApplicationStartupKey);
            }
            catch (Win32Exception)
            {
                _processService.StartProcess(_applicationPath.Replace(".Desktop", ""), ApplicationStartupKey);
            }
            _applicationService.Close();
        }

        void LoadNewsArticles()
        {
            if (IsLoadingNews) return;
            IsLoadingNews = true;

            ThreadPool.QueueUserWorkItem(async s =>
            {
                NewsArticles = new ConcurrentObservableCollection<CombatNewsArticleViewModel>();
                var news = await _newsService.GetNews();
                await NewsArticles.ClearAndAddRangeOnUi(news.Select(x => new CombatNewsArticleViewModel(x)));
                IsLoadingNews = false;
            });
        }

        void LoadLicense()
        {
            Credentials loginCredentials = _licenseProvider.GetCredentials();
            LoginUsername = loginCredentials.Username;
            LoginPassword = loginCredentials.Password;

            Customer customer = _licenseProvider.GetCustomer();

            List<UserDetailViewModel> licenseFeatureGroupings = _licenseProvider.GetFeatureGroupings()
                .Select(x => new UserDetailViewModel(x, customer.FacilityId, OpenLinkCommand))
                .OrderBy(x => x.Text)
                .ToList();

            if (licenseFeatureGroupings.Any())
            {
                licenseFeatureGroupings[0].ShowSeperator = false;
            }
            else
            {
                Uri upgradeUri = new Uri(string.Format(UpgradeLinkFormat, customer.FacilityId));
                licenseFeatureGroupings.Add(new UserDetailViewModel
                {
                    Text = DisplayResources.Free + " - ",
                    ForegroundBrush = Brushes.White,
                    Command = OpenLinkCommand,
                    CommandParameter = upgradeUri
                });
                licenseFeatureGroupings.Add(new UserDetailViewModel
                {
                    Text = DisplayResources.Upgrade + "!",
                    ForegroundBrush = UserDetailViewModel.ManagementBrush,
                    Command = OpenLinkCommand,
                    CommandParameter = upgradeUri
                });
            }

            UiThread.Invoke(() =>
            {
                lock (Advertisements)
                {
                    Advertisements.ClearAndAddRange(_licenseProvider.GetAdvertisments().Select(x => new AdvertismentViewModel(x)));
                    SelectedAdvertisement = Advertisements.Any() ? Advertisements[RandomNumber.Next(0, Advertisements.Count)] : null;
                }
            });

            LoginFacilityId = customer.FacilityId;
            CustomerName = customer.Name;
            LoginUserDetails.ClearAndAddRangeOnUi(licenseFeatureGroupings);

            UpdateDisplayState();
        }

        void SelectAdvertisment(AdvertismentViewModel advertisment)
        {
            lock (Advertisements)
            {
                if (SelectedAdvertisement != null)
                {
                    SelectedAdvertisement.IsSelected = false;
                }
                SelectedAdvertisement = advertisment;
            }
        }

        void AdvertisementSwitchTimerTick()
        {
            if (Advertisements == null) return;
            lock (Advertisements)
            {
                if (Advertisements.Count <= 1) return;
                int nextIndex = 0;
                if (SelectedAdvertisement != null)
                {
                    SelectedAdvertisement.IsSelected = false;
                    nextIndex = Advertisements.IndexOf(SelectedAdvertisement) + 1;
                    if (nextIndex >= Advertisements.Count) nextIndex = 0;
                }
                SelectedAdvertisement = Advertisements[nextIndex];
            }
        }

        void OpenLink(Uri uri)
        {
            if (uri == null) return;
            try
            {
                ProcessStartInfo start = new ProcessStartInfo(uri.ToString());
                _processService.StartProcess(start);
            }
            catch (Exception e)
            {
                SmtpHelper.InstanceSmtp.SendExceptionWithMoreInformation(string.Format("Error starting process: {0}", uri), e, "error@vendor.example", "ICE Launcher: Error Opening Link");
                ErrorService.Instance.SendException(e, null, string.Format("LAUNCHER: Error starting Process: {0}", uri));
            }
        }

        void RestartInAdministratorMode()
        {
            FileInfo bootStrapper = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..\\" + BootloaderExeName));

            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                Verb = "runas",
                FileName = bootStrapper.FullName,
                WorkingDirectory = bootStrapper.DirectoryName
            };

            _processService.StartProcess(startInfo);
            _applicationService.Close();
        }

        void CancelAdministratorRestart()
        {
            IsAdministrator = true;
            UpdateDisplayState();
        }

        #endregion Private Methods

        static readonly Uri NewsUri = new Uri("http://www.vendor.example/news");
        static readonly Uri SignupUri = new Uri("https://portal.vendor.example/management/company/create");
        static readonly Uri TutorialUri = new Uri("https://www.youtube.com/watch?v=zXGOEJhhPKU");
        static readonly Uri ForgotUsernameUri = new Uri("https://portal.vendor.example/Management/Player/ForgotUsername");
        static readonly Uri ForgotPasswordUri = new Uri("https://portal.vendor.example/Management/Player/ForgotPassword");

        private const string PipeName = @"\\.\pipe\TalroDorPipe";
        private const string ApplicationStartupKey = "BINGBANGBONG2";

        private readonly IApplicationUpdater _launcherUpdater;
        private readonly IApplicationUpdater _applicationUpdater;

        private readonly System.Timers.Timer _launcherUpdaterProgressTimer;
        private readonly System.Timers.Timer _applicationUpdaterProgressTimer;
        private readonly System.Timers.Timer _accountDescriptionHideTimer;
        private readonly System.Timers.Timer _loginReasonTimer;
        private readonly System.Timers.Timer _advertisementSwitchTimer;
        
        private readonly ILicenseProvider _licenseProvider;
        private readonly IMessageBoxService _messageBoxService;
        private readonly IApplicationService _applicationService;
        private readonly IProcessService _processService;
        private readonly TalroDorNewsService _newsService;
        private readonly IWebApiService _webApiService;
        private readonly string _applicationPath;

        private const string UpgradeLinkFormat = "https://portal.vendor.example/Management/Facility?facilityId={0}&showLicenseList=True";
        private const string ManagementLinkFormat = "https://portal.vendor.example/Management/Facility?facilityId={0}";
        private const string BootloaderExeName = "TalroDor.Bootloader.exe";
        private static readonly Random RandomNumber = new Random();
    }
}
