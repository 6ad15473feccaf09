/*
 * Drives the launcher's update screen. The user must tick both AcceptPatchNotes and AcceptUpdate
 * before the Update, Postpone and emergency-warning commands can run, and each tick refreshes
 * command availability. The choices offered depend on the license time remaining from
 * ILicenseProvider. With time left, Postpone moves to sign-in; at exactly zero, an emergency path
 * opens if the provider's CanSkipUpdate allows it. Screen changes are published through
 * DisplayState and its OnDisplayStateChange callback rather than property-change notification.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Services;
using PelbeNo.Common.Updater;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Enums;
using TalroDor.Common.Services;

namespace TalroDor.Desktop.ViewModels
{
    public class LauncherUpdateViewModel : BaseViewModel<LauncherUpdateViewModel>
    {
        private static readonly Uri PatchNotesUri = new Uri("https://portal.example/Management/Management/PatchHistory");
        private readonly IApplicationUpdater _applicationUpdater;
        private readonly Action _updateAction;
        private readonly ILicenseProvider _licenseProvider;
        private readonly IProcessService _processService;
        private LauncherDisplayState _displayState;

        /// <summary>
        /// Convenience overload that resolves the license provider and process service from
        /// Container.
        /// </summary>
        public LauncherUpdateViewModel(IApplicationUpdater applicationUpdater, Action updateAction) : this(applicationUpdater, updateAction, Container.GetObject<ILicenseProvider>(), Container.GetObject<IProcessService>())
        {
        }

        public LauncherUpdateViewModel(IApplicationUpdater applicationupdater, Action updateAction, ILicenseProvider licenseProvider, IProcessService processService)
        {
            _licenseProvider = licenseProvider;
            _processService = processService;
            _applicationUpdater = applicationupdater;
            _updateAction = updateAction;
            // Starts with the warning hidden; the setter also raises change for
            // ShouldShowEmergencyButton, which depends on it.
            ShouldShowEmergencyWarning = false;
            CreateCommands();
        }

        public delegate void DisplayStateChange(LauncherDisplayState displayState);

        /// <summary>
        /// Called synchronously from the DisplayState setter, including from the thread-pool thread
        /// used by Accept.
        /// </summary>
        public DisplayStateChange OnDisplayStateChange { get; set; }

        public LauncherDisplayState DisplayState
        {
            get => _displayState;
            set
            {
                // There is no equality check, so every assignment invokes the callback even when
                // the state is unchanged.
                _displayState = value;
                OnDisplayStateChange?.Invoke(value);
            }
        }

        /// <summary>
        /// UpdateVersionNumber has no stored value and reads NewVersion on each get, so bindings
        /// refresh only when this is called.
        /// </summary>
        public void UpdateVersionNumberChanged()
        {
            OnPropertyChanged(nameof(UpdateVersionNumber));
        }

        /// <summary>
        /// Shown only when the license has exactly zero time left and the warning panel is not
        /// open.
        /// </summary>
        public bool ShouldShowEmergencyButton => GetTimeRemainingOnLicense() == TimeSpan.Zero && !ShouldShowEmergencyWarning;

        public bool ShouldShowHoursUse => ShouldShowEmergencyButton && CanShowEmergencyWarning;

        public bool ShouldShowEmergencyWarning
        {
            get => GetValue<bool>(c => c.ShouldShowEmergencyWarning);
            set => SetValue(c => c.ShouldShowEmergencyWarning, value, c => c.ShouldShowEmergencyButton);
        }

        /// <summary>
        /// With time left, this is true and the emergency button is hidden; with the warning open,
        /// both buttons are hidden.
        /// </summary>
        public bool ShouldShowPostponeButton => !ShouldShowEmergencyWarning && !ShouldShowEmergencyButton;


        public bool AcceptPatchNotes
        {
            get => GetValue<bool>(c => c.AcceptPatchNotes);
            set
            {
                SetValue(c => c.AcceptPatchNotes, value);
                // CanUpdate, CanPostpone and CanShowEmergencyWarning all read these flags, so
                // commands must re-query CanExecute after each change.
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public bool AcceptUpdate
        {
            get => GetValue<bool>(c => c.AcceptUpdate);
            set
            {
                SetValue(c => c.AcceptUpdate, value);
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public string DaysRemaining
        {
            get => GetValue<string>(c => c.DaysRemaining);
            set => SetValue(c => c.DaysRemaining, value);
        }

        public ICommand OpenPatchNotesCommand
        {
            get => GetValue<ICommand>(c => c.OpenPatchNotesCommand);
            set => SetValue(c => c.OpenPatchNotesCommand, value);
        }

        public ICommand UpdateCommand
        {
            get => GetValue<ICommand>(c => c.UpdateCommand);
            set => SetValue(c => c.UpdateCommand, value);
        }

        public ICommand PostponeCommand
        {
            get => GetValue<ICommand>(c => c.PostponeCommand);
            set => SetValue(c => c.PostponeCommand, value);
        }

        public ICommand AcceptCommand
        {
            get => GetValue<ICommand>(c => c.AcceptCommand);
            set => SetValue(c => c.AcceptCommand, value);
        }

        public ICommand BackCommand
        {
            get => GetValue<ICommand>(c => c.BackCommand);
            set => SetValue(c => c.BackCommand, value);
        }

        public ICommand ShowEmergencyWarningCommand
        {
            get => GetValue<ICommand>(c => c.ShowEmergencyWarningCommand);
            set => SetValue(c => c.ShowEmergencyWarningCommand, value);
        }

        /// <summary>
        /// Fractional days; the display formats with N0, so 2.6 days shows as "3".
        /// </summary>
        public double DaysRemainingBeforeLogin => GetTimeRemainingOnLicense().TotalDays;

        public string DaysRemainingBeforeLoginDisplay => DaysRemainingBeforeLogin.ToString("N0");

        public string EmergencyHoursUseDisplay => "24";
        public string UpdateVersionNumber => _applicationUpdater.NewVersion.ToString();

        /// <summary>
        /// Postponing needs both acceptances plus positive time left, while the emergency warning
        /// needs exactly zero time and the provider's consent.
        /// </summary>
        public bool CanPostpone => AcceptPatchNotes && AcceptUpdate && GetTimeRemainingOnLicense() > TimeSpan.Zero;

        public bool CanUpdate => AcceptPatchNotes && AcceptUpdate;

        public bool CanShowEmergencyWarning => AcceptPatchNotes && AcceptUpdate && GetTimeRemainingOnLicense() == TimeSpan.Zero && _licenseProvider.CanSkipUpdate();

        /// <summary>
        /// Built once from the constructor; Accept, Back and OpenPatchNotes have no CanExecute
        /// predicate and are always enabled.
        /// </summary>
        private void CreateCommands()
        {
            UpdateCommand = new RelayCommand(p => Update(), p => CanUpdate);
            PostponeCommand = new RelayCommand(p => Postpone(), p => CanPostpone);
            AcceptCommand = new RelayCommand(p => Accept());
            BackCommand = new RelayCommand(p => Back());
            ShowEmergencyWarningCommand = new RelayCommand(p => ShowEmergencyWarning(), p => CanShowEmergencyWarning);
            OpenPatchNotesCommand = new RelayCommand(p => OpenLink(PatchNotesUri));
        }

        private void Postpone()
        {
            DisplayState = LauncherDisplayState.SignIn;
        }

        private void Update()
        {
            _updateAction?.Invoke();
        }

        private void ShowEmergencyWarning()
        {
            ShouldShowEmergencyWarning = true;
        }

        private void Back()
        {
            ShouldShowEmergencyWarning = false;
        }

        private void Accept()
        {
            // Runs on the thread pool, so the license write, the property notification and the
            // OnDisplayStateChange handlers all run off the calling thread.
            ThreadPool.QueueUserWorkItem(x =>
            {
                //this will put the license at the end of update period.
                _licenseProvider.UpdateLicenseLastUpdate(DateTime.Now.AddDays(-14));
                // Raised after the license write so the display re-reads the remaining days from
                // the provider.
                OnPropertyChanged(nameof(DaysRemainingBeforeLoginDisplay));
                DisplayState = LauncherDisplayState.SignIn;
            });
        }

        private void OpenLink(Uri uri)
        {
            if (uri == null)
            {
                return;
            }

            // The URI text is passed as the process file name to the process service.
            ProcessStartInfo startInfo = new ProcessStartInfo(uri.ToString());
            _processService.StartProcess(startInfo);
        }

        private TimeSpan GetTimeRemainingOnLicense()
        {
            return _licenseProvider.GetTimeRemaining();
        }
    }
}
