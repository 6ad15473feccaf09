/*
 * Abstract view model behind a live match page. Initialize copies a MatchSetupViewModel into this
 * object, builds the show and team view models, starts a background save thread and subscribes to
 * client messages on EventHub. StartTimer runs an optional countdown and then the match duration
 * timer, while each incoming client message is turned into a MatchEventBase and passed through
 * ExecuteMatchEvent, which applies it to a host device, records it and pushes scores to mobile.
 * The save thread stays blocked until ReleaseSaveHandle or Dispose signals it; it then snapshots
 * the match through ToMatch, saves it with MatchService, and may print and export it. Subclasses
 * supply the start, stop, completion and device status logic.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Helpers;
using TalroDor.Data;
using Match = TalroDor.Data.Match;
using MatchTeam = TalroDor.Data.MatchTeam;
using MatchEventShot = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventShot;
using MatchEventKilled = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventKilled;
using MatchEventHealed = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventHealed;
using MatchEventRespawn = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventRespawn;
using MatchEventStarted = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventStarted;
using MatchEventStopped = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventStopped;
using MatchEventForcedRespawn = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventForcedRespawn;
using MatchEventForcedKilled = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventForcedKilled;
using MatchEventForcedHealed = TalroDor.Desktop.ViewModels.MatchEvents.MatchEventForcedHealed;
using SystemInformation = TalroDor.Data.SystemInformation;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.MatchEvents;
using TalroDor.Desktop.ViewModels.Mobile.Services;
using TalroDor.Desktop.ViewModels.Shows;
using TalroDor.Mobile.Common.Data;
using TalroDor.Web.Data.Client;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Web.Common.Helpers;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Services;
using PelbeNo.Windows.Utility;
using Timer = System.Timers.Timer;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Subclasses must implement StartMatch, CanStartMatch, CheckForGameComplete,
    /// CheckHostDeviceStatuses and StopMatch. They can override the Accept* hooks to reject hits or
    /// kills, and OnStateChanged to react to State or IsLiveMatch changes. The base versions of the
    /// Accept* hooks accept everything.
    /// </summary>
    public abstract class MatchPageViewModel : IcePageViewModel<MatchPageViewModel>
    {
        #region Constructor

        /// <summary>
        /// RemoveOldNotifications drops a notification once it is older than this many seconds. For
        /// example, one inserted at 10:00:00 is removed on the first match-duration tick after
        /// 10:00:08.
        /// </summary>
        private const int NotificationDisplaySeconds = 8;
        private const decimal DefaultExperienceMultipler = 1.0M;
        /// <summary>
        /// This event is static, so saves from every instance of this class share it. It starts
        /// signalled, so the first save runs at once. A later save waits up to 2000 ms for it and
        /// then goes ahead whether or not it was released.
        /// </summary>
        private static readonly AutoResetEvent SaveThreadFree = new AutoResetEvent(true);
        /// <summary>
        /// Only StartMatchTimer starts this one-second poll of CheckForGameComplete, and
        /// StopMatchTimer stops it. The System.Timers Elapsed handlers run on thread-pool threads,
        /// not on the UI thread.
        /// </summary>
        private readonly Timer _checkGameCompleteTimer;
        /// <summary>
        /// Polls CheckHostDeviceStatuses every five seconds. It is started in the constructor, so
        /// it also runs before a match begins.
        /// </summary>
        private readonly Timer _checkHostDeviceStatusesTimer;
        /// <summary>
        /// Pushes every device score to mobile once a second, but only while the match is active
        /// and not complete.
        /// </summary>
        private readonly Timer _updateMobileDeviceScoresTimer;
        /// <summary>
        /// Pushes team scores to mobile once a second, under the same active-and-not-complete guard
        /// as the device score timer.
        /// </summary>
        private readonly Timer _updateMobileTeamScoresTimer;
        /// <summary>
        /// Pushes score details every three seconds. StopMatchTimer does not stop it, so its
        /// handler's active-and-not-complete check is what stops pushes after a match.
        /// </summary>
        private readonly Timer _updateMobileScoreDetailsTimer;
        /// <summary>
        /// This lock is static and shared by all instances. ToMatch and ExecuteKilledWithLastShot
        /// hold it while they enumerate the match events of every host device.
        /// </summary>
        private static readonly object LockObject = new object();
        /// <summary>
        /// Set only by OnStopMatchButton. SaveThread reads it to decide whether a Mayhem match is
        /// auto-printed.
        /// </summary>
        private bool MatchStoppedFromButtonPress = false;
        /// <summary>
        /// Starts unsignalled. SaveThread blocks on it until ReleaseSaveHandle or Dispose sets it.
        /// </summary>
        private readonly ManualResetEvent _saveHandle = new ManualResetEvent(false);
        public DurationDispatchTimer MatchDurationDispatchTimer { get; } = new DurationDispatchTimer();
        public DurationDispatchTimer CountDownDurationDispatchTimer { get; } = new DurationDispatchTimer();
        /// <summary>
        /// Throttle for re-sending the session start during the countdown. Each tick subtracts its
        /// interval, and when the value is no longer positive it is reset to one second and a start
        /// is sent. Because it begins at zero, the first countdown tick sends straight away.
        /// </summary>
        TimeSpan _remainingTime = TimeSpan.Zero;
        private readonly IExportService _exportService = Container.GetObject<IExportService>();
        /// <summary>
        /// Dispose sets this before it signals _saveHandle, so a save thread woken by disposal
        /// returns without saving.
        /// </summary>
        bool isDisposing;

        /// <summary>
        /// Resolves the match, application and mobile push services from Container and passes them
        /// to the private constructor.
        /// </summary>
        protected MatchPageViewModel()
            : this(Container.GetObject<IMatchService>(), Container.GetObject<IApplicationService>(), Container.GetObject<IMobilePushService>())
        {
        }

        /// <summary>
        /// Creates the collections and commands, wires both duration timers, and starts every
        /// periodic timer except the game-complete timer. The match settings themselves are filled
        /// in later by Initialize.
        /// </summary>
        MatchPageViewModel(IMatchService matchService, IApplicationService applicationService, IMobilePushService mobilePushService)
            : base(DisplayResources.Play, IcePageType.Play)
        {
            SystemInformationService = Container.GetObject<ISystemInformationService>();
            ExperienceMultipler = DefaultExperienceMultipler;
            MatchService = matchService;
            ApplicationService = applicationService;
            MobilePushService = mobilePushService;
            MatchLog = new LogViewModel();
            Teams = new ObservableCollection<MatchTeamViewModel>();
            LeftSideTeamGroup = new MatchTeamGroupViewModel();
            RightSideTeamGroup = new MatchTeamGroupViewModel();
            HiddenTeamGroup = new MatchTeamGroupViewModel();
            Notifications = new ObservableCollection<INotificationMessage>();
            // Takes the connection state now and then keeps it current from each
            // CommunicatorsUpdated event. WeaponCheckToggleCommand reads it to decide whether it
            // can run.
            CcmConnected = SerialCommandCenterModuleManager.Instance.HasConnectedCcms;
            SerialCommandCenterModuleManager.Instance.CommunicatorsUpdated +=
                (sender, args) => CcmConnected = args.HasConnectedCcms;
            // The State setter calls the virtual OnStateChanged. A subclass override therefore
            // runs here, before the subclass constructor body has run.
            State = MatchPlayState.Inactive;

            StartMatchCommand = new RelayCommand(p => StartMatch(), p => CanStartMatch());
            // Stop is available during the countdown, while the match is active, or whenever
            // IsLiveMatch is true, even in the Inactive state.
            StopMatchCommand =
                new RelayCommand(p => OnStopMatchButton(),
                    p => State == MatchPlayState.MatchCountdown || State == MatchPlayState.MatchActive ||
                         IsLiveMatch);

            // The command parameter is cast to MatchHostDeviceViewModel. A null parameter clears
            // the selection, and a parameter of any other type throws InvalidCastException.
            SelectHostDeviceCommand = new RelayCommand(p => SelectHostDevice((MatchHostDeviceViewModel)p));

            CountDownDurationDispatchTimer.Tick += CountDownDurationDispatchTimer_Tick;
            MatchDurationDispatchTimer.Tick += MatchDurationDispatchTimer_Tick;

            _checkGameCompleteTimer = new Timer(1000);
            _checkGameCompleteTimer.Elapsed += (s, e) => CheckForGameComplete();

            _checkHostDeviceStatusesTimer = new Timer(5000);
            _checkHostDeviceStatusesTimer.Elapsed += (s, e) => CheckHostDeviceStatuses();
            _checkHostDeviceStatusesTimer.Start();

            _updateMobileDeviceScoresTimer = new Timer(1000);
            _updateMobileDeviceScoresTimer.Elapsed += (s, e) => UpdateMobileScoresThread();
            _updateMobileDeviceScoresTimer.Start();

            _updateMobileTeamScoresTimer = new Timer(1000);
            _updateMobileTeamScoresTimer.Elapsed += (s, e) => UpdateMobileTeamScoresThread();
            _updateMobileTeamScoresTimer.Start();

            _updateMobileScoreDetailsTimer = new Timer(3000);
            _updateMobileScoreDetailsTimer.Elapsed += (s, e) => UpdateMobileScoreDetailsThread();
            _updateMobileScoreDetailsTimer.Start();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Recomputed on every read from the current GameModeType and MatchType.
        /// </summary>
        public string MissionIconPath =>
            MatchScoreViewModel.GetImageSource(GameModeType, MatchType);

        protected ISystemInformationService SystemInformationService { get; set; }

        protected IShowEventService ShowEventService { get; set; }

        protected IShowService ShowService { get; set; }

        protected IAudioService AudioService { get; set; }

        protected IMatchService MatchService { get; set; }

        protected IApplicationService ApplicationService { get; set; }

        protected IMobilePushService MobilePushService { get; set; }

        protected decimal ExperienceMultipler { get; set; }

        /// <summary>
        /// The cast to short drops the fraction, so 90.7 elapsed seconds reads as 90.
        /// </summary>
        public short TotalElapsedSeconds => (short)this.MatchDurationDispatchTimer.ElapsedTimeSpan.TotalSeconds;

        /// <summary>
        /// Besides the countdown state itself, the countdown also shows while the page is Inactive
        /// with countdown time still remaining.
        /// </summary>
        public bool ShowCountdownTimer =>
            State == MatchPlayState.MatchCountdown || (State == MatchPlayState.Inactive && CountDownDurationDispatchTimer.RemainingTimeSpan.TotalSeconds > 0);

        /// <summary>
        /// Mayhem hides the mission timer while 10 or more minutes remain, so 12 minutes left hides
        /// it and 9 minutes 59 seconds shows it. Any match also hides it while the countdown is
        /// showing.
        /// </summary>
        public bool HideMissionTimer => (MatchType == MatchType.Mayhem && MatchDurationDispatchTimer.RemainingTimeSpan.TotalMinutes >= 10) || ShowCountdownTimer;

        public ObservableCollection<MatchTeamViewModel> Teams
        {
            get => GetValue<ObservableCollection<MatchTeamViewModel>>(c => c.Teams);
            set => SetValue(c => c.Teams, value);
        }

        public MatchTeamGroupViewModel HiddenTeamGroup
        {
            get => GetValue<MatchTeamGroupViewModel>(c => c.HiddenTeamGroup);
            set => SetValue(c => c.HiddenTeamGroup, value);
        }

        /// <summary>
        /// Returns 0 when either side group is null; otherwise it adds the two groups' host device
        /// counts, for example 4 + 3 = 7.
        /// </summary>
        public int LeftSideAndRightSideHostDeviceCount => LeftSideTeamGroup == null || RightSideTeamGroup == null ? 0 : LeftSideTeamGroup.AllHostDevices.Count() + RightSideTeamGroup.AllHostDevices.Count();

        /// <summary>
        /// Filled from the setup page by Initialize. CheckForTargetOutOfGame searches it by Zigbee
        /// address when a hit comes from a device no team owns.
        /// </summary>
        public List<HostDeviceViewModel> TargetsOutOfGame
        {
            get => GetValue<List<HostDeviceViewModel>>(c => c.TargetsOutOfGame);
            set => SetValue(c => c.TargetsOutOfGame, value);
        }

        public MatchTeamGroupViewModel LeftSideTeamGroup
        {
            get => GetValue<MatchTeamGroupViewModel>(c => c.LeftSideTeamGroup);
            set => SetValue(c => c.LeftSideTeamGroup, value);
        }

        public MatchTeamGroupViewModel RightSideTeamGroup
        {
            get => GetValue<MatchTeamGroupViewModel>(c => c.RightSideTeamGroup);
            set => SetValue(c => c.RightSideTeamGroup, value);
        }

        public MatchScoreViewModel ScoreViewModel
        {
            get => GetValue<MatchScoreViewModel>(c => c.ScoreViewModel);
            set => SetValue(c => c.ScoreViewModel, value);
        }

        public bool FriendlyFire
        {
            get => GetValue<bool>(c => c.FriendlyFire);
            set => SetValue(c => c.FriendlyFire, value);
        }

        public bool Uploaded
        {
            get => GetValue<bool>(c => c.Uploaded);
            set => SetValue(c => c.Uploaded, value);
        }

        public bool SaveMatchFiles
        {
            get => GetValue<bool>(c => c.SaveMatchFiles);
            set => SetValue(c => c.SaveMatchFiles, value);
        }

        public bool ExportMatchSpreadsheet
        {
            get => GetValue<bool>(c => c.ExportMatchSpreadsheet);
            set => SetValue(c => c.ExportMatchSpreadsheet, value);
        }

        public bool IsRanked
        {
            get => GetValue<bool>(c => c.IsRanked);
            set => SetValue(c => c.IsRanked, value);
        }

        public bool DisplayFakeHeartRate
        {
            get => GetValue<bool>(c => c.DisplayFakeHeartRate);
            set => SetValue(c => c.DisplayFakeHeartRate, value);
        }

        public bool EnableDeathStreak
        {
            get => GetValue<bool>(c => c.EnableDeathStreak);
            set => SetValue(c => c.EnableDeathStreak, value);
        }

        public Guid? FacilitySessionId
        {
            get => GetValue<Guid?>(c => c.FacilitySessionId);
            set => SetValue(c => c.FacilitySessionId, value);
        }

        public ObservableCollection<INotificationMessage> Notifications
        {
            get => GetValue<ObservableCollection<INotificationMessage>>(c => c.Notifications);
            set => SetValue(c => c.Notifications, value);
        }
        public DateTime? FacilitySessionDateTime
        {
            get => GetValue<DateTime?>(c => c.FacilitySessionDateTime);
            set => SetValue(c => c.FacilitySessionDateTime, value);
        }

        /// <summary>
        /// PageName is another name for Name. The Name setter also lists PageName when it changes.
        /// </summary>
        public override string PageName
        {
            get => Name;
            set => Name = value;
        }

        public Guid MatchId
        {
            get => GetValue<Guid>(c => c.MatchId);
            set => SetValue(c => c.MatchId, value);
        }

        public DateTime Created
        {
            get => GetValue<DateTime>(c => c.Created);
            set => SetValue(c => c.Created, value);
        }

        public DateTime? Started
        {
            get => GetValue<DateTime?>(c => c.Started);
            set => SetValue(c => c.Started, value);
        }

        public string Name
        {
            get => GetValue<string>(c => c.Name);
            set => SetValue(c => c.Name, value, c => c.PageName);
        }

        public short MatchSessionId
        {
            get => GetValue<short>(c => c.MatchSessionId);
            set => SetValue(c => c.MatchSessionId, value);
        }

        public MatchPlayState State
        {
            get => GetValue<MatchPlayState>(c => c.State);
            set
            {
                // Besides State, the setter lists the computed properties that read State, then
                // calls OnStateChanged with the new value.
                SetValue(c => c.State, value, c => IsGunTestVisible, c => c.HideMissionTimer, c => c.ShowCountdownTimer);
                OnStateChanged(value);
            }
        }

        /// <summary>
        /// Flattens teams into roles and roles into host devices. It is re-evaluated on every use,
        /// so it always reflects the current Teams.
        /// </summary>
        public IEnumerable<MatchHostDeviceViewModel> TeamHostDevices => Teams.SelectMany(x => x.Roles).SelectMany(t => t.MatchHostDevices);

        public MatchHostDeviceViewModel SelectedHostDevice
        {
            get => GetValue<MatchHostDeviceViewModel>(c => c.SelectedHostDevice);
            set => SetValue(c => c.SelectedHostDevice, value);
        }

        public ICommand SelectHostDeviceCommand
        {
            get => GetValue<ICommand>(c => c.SelectHostDeviceCommand);
            set => SetValue(c => c.SelectHostDeviceCommand, value);
        }

        public ICommand StartMatchCommand
        {
            get => GetValue<ICommand>(c => c.StartMatchCommand);
            set => SetValue(c => c.StartMatchCommand, value);
        }

        public ICommand StopMatchCommand
        {
            get => GetValue<ICommand>(c => c.StopMatchCommand);
            set => SetValue(c => c.StopMatchCommand, value);
        }

        public MatchType MatchType
        {
            get => GetValue<MatchType>(c => c.MatchType);
            set => SetValue(c => c.MatchType, value, c => c.HideMissionTimer, c => c.ShowCountdownTimer);
        }

        public WinningMode WinningMode
        {
            get => GetValue<WinningMode>(c => c.WinningMode);
            set => SetValue(c => c.WinningMode, value);
        }

        public GameModeType GameModeType
        {
            get => GetValue<GameModeType>(c => c.GameModeType);
            set => SetValue(c => c.GameModeType, value);
        }
        /// <summary>
        /// A plain auto-property, unlike its neighbours, which read and write through GetValue and
        /// SetValue.
        /// </summary>
        public Guid GameModeId
        {
            get; set;
        }

        public bool IsLiveMatch
        {
            get => GetValue<bool>(c => c.IsLiveMatch);
            set
            {
                // After storing the flag, the setter calls OnStateChanged again with the unchanged
                // State, so overrides can react to a match changing between live and not live.
                SetValue(c => c.IsLiveMatch, value);
                OnStateChanged(State);
            }
        }

        public bool IsSaved
        {
            get => GetValue<bool>(c => c.IsSaved);
            set => SetValue(c => c.IsSaved, value);
        }

        public bool CcmConnected
        {
            get => GetValue<bool>(c => c.CcmConnected);
            set => SetValue(c => c.CcmConnected, value);
        }

        public bool DisplayMatchName
        {
            get => GetValue<bool>(c => c.DisplayMatchName);
            set => SetValue(c => c.DisplayMatchName, value);
        }

        public InfraredBankType InfraredBankType { get; set; }

        /// <summary>
        /// A new command is built on each read from the current MatchSessionId and the countdown
        /// length in milliseconds. For example, a 10-second countdown gives 10000.
        /// </summary>
        protected ZigbeeCommand ZigbeeStartMatchCommand => new ServerStartGame(MatchSessionId, (int)CountDownDurationDispatchTimer.TotalDurationMilliseconds);

        protected ZigbeeCommand ZigbeeStopMatchCommand => new ServerStopGame(MatchSessionId);

        /// <summary>
        /// Built fresh on each read; it carries the session id and two zero arguments.
        /// </summary>
        protected ZigbeeCommand ZigbeeStopStatusCommand => new ServerSetStatus(MatchSessionId, 0, 0);

        public bool IsStopping
        {
            get => GetValue<bool>(c => c.IsStopping);
            set => SetValue(c => c.IsStopping, value);
        }

        public bool WeaponCheckOn
        {
            get => GetValue<bool>(c => c.WeaponCheckOn);
            // Setting this also lists WeaponCheckDisplay, whose text is chosen from it.
            set => SetValue(c => c.WeaponCheckOn, value, c => c.WeaponCheckDisplay);
        }

        public ICommand WeaponCheckToggleCommand
        {
            get => GetValue<ICommand>(c => c.WeaponCheckToggleCommand);
            set => SetValue(c => c.WeaponCheckToggleCommand, value);
        }

        public string WeaponCheckDisplay => WeaponCheckOn ? DisplayResources.TurnOffWeaponCheck : DisplayResources.TurnOnWeaponCheck;

        public bool IsGunTestVisible => State == MatchPlayState.Inactive;

        public bool CanPrint
        {
            get => GetValue<bool>(c => c.CanPrint);
            set => SetValue(c => c.CanPrint, value);
        }

        public LogViewModel MatchLog
        {
            get => GetValue<LogViewModel>(c => c.MatchLog);
            set => SetValue(c => c.MatchLog, value);
        }

        public GunOutputMode GunOutputMode { get; private set; }


        /// <summary>
        /// Filters TeamHostDevices by device type. A new array is built on every read.
        /// </summary>
        public MatchHostDeviceViewModel[] DominationBoxes
            => this.TeamHostDevices.Where(x => x.DeviceType == DeviceType.DominationBox)
                .ToArray();

        public MatchHostDeviceViewModel[] WirelessTargets =>
            this.TeamHostDevices.Where(x => x.DeviceType == DeviceType.WirelessTarget).ToArray();

        public bool IsMatchComplete
        {
            get => GetValue<bool>(c => c.IsMatchComplete);
            // Setting this also lists ShowStartButton, which reads it.
            set => SetValue(c => c.IsMatchComplete, value, c => c.ShowStartButton);
        }

        public bool IsMatchActive
        {
            get => GetValue<MatchStandardPageViewModel, bool>(c => c.IsMatchActive);
            set => SetValue<MatchStandardPageViewModel, bool>(c => c.IsMatchActive, value, c => c.ShowSummary, x => x.ShowStartButton);
        }

        /// <summary>
        /// The start button is shown only when no alternate window is open and the match is not
        /// active, not complete and not leavable.
        /// </summary>
        public bool ShowStartButton =>
            !AlternateWindowHelper.HasOpenAlternateWindows && !IsMatchActive && !IsMatchComplete && !CanLeaveMatch;

        public bool ShowStopButton =>
            !AlternateWindowHelper.HasOpenAlternateWindows;

        public MatchUploadedState UploadedState
        {
            get => GetValue<MatchUploadedState>(c => c.UploadedState);
            set => SetValue(c => c.UploadedState, value);
        }

        public bool CanLeaveMatch
        {
            get => GetValue<bool>(c => c.CanLeaveMatch);
            set => SetValue(c => c.CanLeaveMatch, value, x => x.ShowStartButton);
        }

        /// <summary>
        /// The license provider is queried on every read.
        /// </summary>
        public bool MatchNotificationsEnabled => LicenseProvider.IsFeatureEnabled("MatchNotifications");

        public double TotalMatchDurationSeconds => MatchDurationDispatchTimer.TotalDurationSeconds;
        public double TotalMatchDurationMilliseconds => MatchDurationDispatchTimer.TotalDurationMilliseconds;
        public double TotalCountDownDurationMilliseconds => CountDownDurationDispatchTimer.TotalDurationMilliseconds;
        #endregion

        #region Private Properties

        /// <summary>
        /// Concatenates the events of every host device in team, role and device order. Callers
        /// that enumerate it while events may still be added take LockObject.
        /// </summary>
        IEnumerable<MatchEventBase> AllHostDeviceMatchEvents => TeamHostDevices.SelectMany(x => x.GetMatchEvents());

        #endregion

        #region Methods
        /// <summary>
        /// Filled by Initialize with every gun device from the setup page's context.
        /// </summary>
        public IList<IDeviceData> MatchSetupLoadedGunDevices { get; set; }
        bool GunAnnouncerEnabled { get; set; }
        public bool HideMissionRules { get; set; }
        /// <summary>
        /// Counts client kills, but only while GunAnnouncerEnabled is true, because the increment
        /// sits behind that check in OnClientEventKilled.
        /// </summary>
        int TotalKills { get; set; }
        public Guid? MissionCardId { get; set; }
        public Guid? MissionCardGroupId { get; set; }

        void OnStopMatchButton()
        {
            // The flag is set before StopMatch so that the save thread, which runs after the stop,
            // can see that the operator ended the match.
            this.MatchStoppedFromButtonPress = true;

            this.StopMatch();
        }

        protected abstract void StartMatch();
        protected abstract bool CanStartMatch();
        protected abstract void CheckForGameComplete();
        protected abstract void CheckHostDeviceStatuses();
        protected abstract void StopMatch();

        /// <summary>
        /// Called from the State setter and from the IsLiveMatch setter. The base version does
        /// nothing.
        /// </summary>
        protected virtual void OnStateChanged(MatchPlayState value) { }

        /// <summary>
        /// Copies the setup page into this view model, creates the show event service and, when
        /// includeTeams is true, the team view models. It then starts a background save thread that
        /// waits on _saveHandle and subscribes to client messages. Each call starts another save
        /// thread.
        /// </summary>
        protected void Initialize(MatchSetupViewModel matchSetupPage, bool includeTeams)
        {
            // A training mission uses Guid.Empty as the match id and forces MatchType to Training,
            // whatever the setup page says.
            bool isTraining = matchSetupPage.SelectedGamePlay.Category == GameModeCategory.Training;
            Created = DateTime.Now;
            MatchId = isTraining ? Guid.Empty : matchSetupPage.MatchId;
            Name = matchSetupPage.SelectedMission.Name;
            DisplayMatchName = true;
            TargetsOutOfGame = matchSetupPage.GetTargetsOutOfGame();
            MatchType = isTraining ? MatchType.Training : matchSetupPage.MatchType;
            MatchSessionId = MatchSetupViewModel.MatchSessionId;
            FacilitySessionId = matchSetupPage.SelectedSession?.FacilitySessionId;
            FacilitySessionDateTime = matchSetupPage.SelectedSession?.DateTime;
            // Setting IsLiveMatch here also calls OnStateChanged with the current State.
            IsLiveMatch = true;
            WinningMode = matchSetupPage.SelectedMission.WinningMode;
            GameModeType = matchSetupPage.SelectedMission.GameModeType;
            GameModeId = matchSetupPage.SelectedMission.Id;

            // Writes the mission's id, game mode type and winning mode onto the setup's team and
            // role objects before the MatchTeamViewModel instances are built from them further
            // down.
            foreach (var team in matchSetupPage.SelectedMission.Teams)
            {
                team.GameModeId = matchSetupPage.SelectedMission.Id;
                team.GameModeType = matchSetupPage.SelectedMission.GameModeType;

                foreach (var role in team.Roles)
                {
                    role.GameModeType = matchSetupPage.SelectedMission.GameModeType;
                    role.WinningMode = matchSetupPage.SelectedMission.WinningMode;
                }
            }
            FriendlyFire = matchSetupPage.SelectedMission.FriendlyFire;
            InfraredBankType = matchSetupPage.InfraredBankType;
            IsRanked = matchSetupPage.IsRanked;


            // Both durations come from the mission. StartTimer later checks whether the countdown
            // timer is infinite.
            CountDownDurationDispatchTimer.Duration = matchSetupPage.SelectedMission.Countdown;
            MatchDurationDispatchTimer.Duration = matchSetupPage.SelectedMission.Duration;
            MissionCardId = matchSetupPage.MissionCardId;
            MissionCardGroupId = matchSetupPage.MissionCardGroupId;

            SystemInformation systemInformation = SystemInformationService.GetSystemInformation();
            SaveMatchFiles = systemInformation.SaveMatchFiles;
            ExportMatchSpreadsheet = systemInformation.ExportMatchSpreadsheet;
            DisplayFakeHeartRate = systemInformation.DisplayFakeHeartRate;
            GunOutputMode = systemInformation.SelectedGunOutputMode;
            this.EnableDeathStreak = systemInformation.EnableDeathStreak;
            this.GunAnnouncerEnabled = systemInformation.GunAnnouncerEnabled;
            // Mission rules are hidden only when the system setting asks for it and a video exists
            // for this game mode.
            HideMissionRules = systemInformation.HideMissionRules && DevicePathUtility.VideoExists(GameModeType);
            this.ShowService = Container.GetObject<IShowService>();
            AudioService = Container.GetObject<IAudioService>();

            // With a non-empty show id, the show is loaded and the configured sound output device
            // resolved. Otherwise the service gets a null show and a null device. In both cases
            // the new service is put into Container.
            if (matchSetupPage.SelectedMission.SelectedShowId.HasValue
                && matchSetupPage.SelectedMission.SelectedShowId.Value != Guid.Empty)
            {
                var show = this.ShowService.GetShow(matchSetupPage.SelectedMission.SelectedShowId);
                var soundDeviceId = AudioService.GetOutputDeviceId(systemInformation.SoundOutputDeviceId);

                this.ShowEventService = new ShowEventService(this, show, soundDeviceId);

                Container.SetObject(this.ShowEventService);
            }
            else
            {
                this.ShowEventService = new ShowEventService(this, null, null);

                Container.SetObject(this.ShowEventService);
            }

            if (includeTeams)
            {
                // Teams are ordered by host device count, largest first, before they are added.
                // Counts of 5, 3 and 8 are added as 8, 5, 3. OrderByDescending keeps ties in
                // mission order.
                var teamCount = matchSetupPage.SelectedMission.Teams.Count();
                var matchTeams = matchSetupPage.SelectedMission.Teams.Select(t => new MatchTeamViewModel(t, matchSetupPage.MatchSetupPageViewModelContext, teamCount, DisplayFakeHeartRate, EnableDeathStreak)).OrderByDescending(x => x.TeamHostDevices.Count());

                foreach (var t in matchTeams)
                {
                    AddTeam(t);
                }
            }

            MatchSetupLoadedGunDevices = matchSetupPage.MatchSetupPageViewModelContext.GetAllGunDevices();
            // As a background thread it does not keep the process alive. It sleeps in SaveThread
            // until the save handle is signalled.
            var saveThread = new Thread(SaveThread)
            {
                IsBackground = true
            };
            saveThread.Start();

            // The weapon check toggle flips WeaponCheckOn and can run only while a command center
            // module is connected.
            WeaponCheckToggleCommand = new RelayCommand(p => WeaponCheckSet(!WeaponCheckOn), p => CcmConnected);
            // Subscribing comes last so that handlers only run once the teams and services above
            // exist.
            ChangeEventSubscription(true);
        }

        /// <summary>
        /// A team already in Teams, by the collection's equality check, is not added a second time.
        /// </summary>
        internal virtual void AddTeam(MatchTeamViewModel team)
        {
            if (!Teams.Contains(team))
            {
                Teams.Add(team);
            }
        }

        /// <summary>
        /// Matches the message's source address against each team host device's Zigbee address.
        /// Returns null when no device matches.
        /// </summary>
        MatchHostDeviceViewModel FindHostDevice(ISerialMessage message)
        {
            var hostDevice = TeamHostDevices.FirstOrDefault(x => x.ZigbeeAddress == message.SourceAddress);
            return hostDevice;
        }

        /// <summary>
        /// Returns the first team host device that has any slave device using this gun id, either
        /// directly or in its HeroBlast, Invictus or Shotgun mode lists. Returns null when none
        /// match.
        /// </summary>
        public MatchHostDeviceViewModel FindHostDevice(uint gunId) => TeamHostDevices.FirstOrDefault(x => x.MatchSlaveDevices.Any(device => device.GunId == gunId || device.HeroBlastDeviceModes.Any(heroBlastGunType => heroBlastGunType.GunId == gunId) || device.InvictusDeviceModes.Any(invictusGunType => invictusGunType.GunId == gunId) || device.ShotgunDeviceModes.Any(shotgunGunType => shotgunGunType.GunId == gunId)));

        /// <summary>
        /// During a live match, an event that matches one the device already recorded is skipped
        /// unless forceMatchEvent is true. Otherwise the event is executed. It is recorded on its
        /// host device and the scores are pushed when the match is live and the event either asks
        /// to be recorded or was forced. Outside a live match, events run but are never recorded.
        /// </summary>
        internal void ExecuteMatchEvent(MatchEventBase matchEvent, bool forceMatchEvent = false)
        {
            var recordedMatchEvents = matchEvent.HostDevice.GetMatchEvents();
            var ignoreEvent = IsLiveMatch && !forceMatchEvent && recordedMatchEvents.Any(me => me.IsMatchingExecutedEvent(matchEvent));

            if (!ignoreEvent)
            {
                matchEvent.Execute();

                var shouldRecordEvent = IsLiveMatch && (matchEvent.ShouldRecordEvent || forceMatchEvent);

                if (shouldRecordEvent)
                {
                    matchEvent.HostDevice.AddMatchEvent(matchEvent);
                    this.MobilePushService?.UpdateDeviceScore(matchEvent.HostDevice?.ToScore());
                    // Kills also push the shooter's score and all team scores. Shots push only the
                    // shooter's score.
                    switch (matchEvent)
                    {
                        case MatchEventKilled matchEventKilled:
                            this.MobilePushService?.UpdateDeviceScore(matchEventKilled.ShooterHostDevice?.ToScore());
                            this.MobilePushService?.UpdateTeamScores(ScoreViewModel?.MatchTeamScores());
                            break;

                        case MatchEventShot matchEventShot:
                            this.MobilePushService?.UpdateDeviceScore(matchEventShot.ShooterHostDevice?.ToScore());
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Returns DeviceType.Unknown when the shooter has no slave device with this id.
        /// </summary>
        protected DeviceType FindSlaveDeviceType(MatchHostDeviceViewModel shooterHostDevice, uint deviceId)
        {
            var slaveDevice = FindSlaveDevice(shooterHostDevice, deviceId);
            return slaveDevice?.DeviceType ?? DeviceType.Unknown;
        }
        /// <summary>
        /// Uses the same id rule as FindHostDevice(uint), but only within one host device's slave
        /// devices.
        /// </summary>
        public MatchSlaveDeviceViewModel FindSlaveDevice(MatchHostDeviceViewModel shooterHostDevice, uint gunId)
        {
            var slaveDevice = shooterHostDevice.MatchSlaveDevices.FirstOrDefault(x => x.GunId == gunId || x.HeroBlastDeviceModes.Any(heroBlastGunType => heroBlastGunType.GunId == gunId) || x.InvictusDeviceModes.Any(invictusGunType => invictusGunType.GunId == gunId) || x.ShotgunDeviceModes.Any(shotgunGunType => shotgunGunType.GunId == gunId));
            return slaveDevice;
        }

        /// <summary>
        /// Wakes the save thread, which then snapshots and saves the match. Because the handle is a
        /// ManualResetEvent, it stays signalled afterwards.
        /// </summary>
        protected void ReleaseSaveHandle()
        {
            _saveHandle.Set();
        }

        private void SaveThread()
        {
            // If the view model is already disposed when the thread starts, it exits without
            // waiting.
            if (Disposed) return;
            _saveHandle.WaitOne();
            // Dispose also sets the handle, and sets isDisposing first, so disposal ends the
            // thread here without saving.
            if (isDisposing) return;

            // The snapshot is taken on this background thread after the release, so it holds all
            // the events recorded up to that point.
            var match = ToMatch();
            EventHub.Publish(new MatchSaveStartedEventArgs(match));

            // The return value is ignored, so after 2 seconds the save goes ahead even if another
            // save still holds the event.
            SaveThreadFree.WaitOne(2000);

            try
            {
                // SaveThreadFree is released right after CompleteMatch, before printing and
                // export, so another waiting save can start sooner.
                Match newMatch = MatchService.CompleteMatch(match);
                SaveThreadFree.Set();

                // A non-Mayhem match is auto-printed unless its upload state is already Saved. A
                // Mayhem match is printed only when it was not stopped with the button and its
                // game mode is not Gauntlet.
                if(MatchType != MatchType.Mayhem && UploadedState != MatchUploadedState.Saved)
                {
                    AutoPrintOnUi(newMatch);
                }
                else if(MatchType == MatchType.Mayhem && !MatchStoppedFromButtonPress && GameModeType!= GameModeType.Gauntlet)
                {
                    AutoPrintOnUi(newMatch);
                }

                IsSaved = true;

                // The spreadsheet export uses the match returned by CompleteMatch, not the
                // snapshot.
                if (ExportMatchSpreadsheet)
                    _exportService.ExportMatch(newMatch);

                // Listeners of the completed event get the pre-save snapshot, while OnSaveComplete
                // runs first for subclasses.
                OnSaveComplete();
                EventHub.Publish(new MatchSaveCompletedEventArgs(match));
            }
            catch (Exception error)
            {
                // A failed save is reported through both the SMTP helper and ErrorService. IsSaved
                // stays false, but SaveThreadFree is still released and the completed event is
                // still published, so waiters are not left blocked.
                SmtpHelper.InstanceSmtp.SendException(error, "error@company.example", "Error on MatchPageViewModel.SaveThread");
                ErrorService.Instance.SendException(error, info: "Error on MatchPageViewModel.SaveThread");
                SaveThreadFree.Set();
                EventHub.Publish(new MatchSaveCompletedEventArgs(match));
            }
        }

        /// <summary>
        /// Runs the print on the UI thread and blocks there on the async AutoPrint call until it
        /// finishes.
        /// </summary>
        private void AutoPrintOnUi(Match match)
        {
            UiThread.Invoke(()=> 
            {
                AutoPrintService autoPrint = new AutoPrintService();
                autoPrint.AutoPrint(match).GetAwaiter().GetResult();
            });
        }

        /// <summary>
        /// Builds the data-layer Match from current values. Durations and the actual elapsed time
        /// are stored in ticks, the teams come from ToMatchTeam, and every host device's events
        /// come from ToMatchEvent.
        /// </summary>
        Match ToMatch()
        {
            var newMatch = new Match
            {
                Id = MatchId,
                FacilitySessionId = FacilitySessionId,
                FacilitySessionDateTime = FacilitySessionDateTime,
                Name = Name,
                Created = Created,
                Duration = MatchDurationDispatchTimer.TotalDurationTicks,
                Countdown = CountDownDurationDispatchTimer.TotalDurationTicks,
                WinningMode = WinningMode,
                FriendlyFire = FriendlyFire,
                GameModeId = GameModeId,
                GameModeType = GameModeType,
                MatchType = MatchType,
                ActualDuration = MatchDurationDispatchTimer.ElapsedTimeSpan.Ticks,
                Started = Started,
                UploadState = UploadedState,
                MatchTeams = new List<MatchTeam>(),
                MatchEvents = new List<MatchEvent>(),
                LicensedFacilityId = LicenseProvider.GetCustomer().FacilityId,
                MissionCardId = MissionCardId,
                MissionCardGroupId = MissionCardGroupId
            };

            newMatch.MatchTeams.AddRange(Teams.Select(t => t.ToMatchTeam()));
            // Events are copied under LockObject because ExecuteKilledWithLastShot reads the same
            // event lists under this lock.
            lock (LockObject)
            {
                newMatch.MatchEvents.AddRange(AllHostDeviceMatchEvents.Select(e => e.ToMatchEvent()));
            }

            return newMatch;
        }

        /// <summary>
        /// Takes the last MatchEventShot in team, role and device enumeration order, not by time,
        /// and executes a forced kill based on it. Forcing skips the duplicate check and records
        /// the kill when the match is live. Nothing happens if no shot exists.
        /// </summary>
        public void ExecuteKilledWithLastShot()
        {
            lock (LockObject)
            {
                var lastShot = AllHostDeviceMatchEvents.OfType<MatchEventShot>().LastOrDefault();
                if (lastShot != null)
                {
                    ExecuteMatchEvent(new MatchEventKilled(this, lastShot), true);
                }
            }
        }

        protected void StartTimer()
        {
            // With an infinite countdown the match goes straight to MatchActive. Otherwise it
            // enters MatchCountdown, and the countdown tick handler later starts the match timer.
            if (CountDownDurationDispatchTimer.IsInifinite)
            {
                State = MatchPlayState.MatchActive;
                StartMatchTimer();
            }
            else
            {
                State = MatchPlayState.MatchCountdown;
                StartMatchCountdownTimer();
            }

            // Only a live match sends the start command to the network, repeated, and resets
            // Diagnostics.
            if (IsLiveMatch)
            {
                ZigbeeStartMatchCommand.SendRepeated();
                Diagnostics.Reset();
            }
        }

        /// <summary>
        /// Starts the duration timer together with the one-second game-complete poll. Both are
        /// stopped together in StopMatchTimer.
        /// </summary>
        protected virtual void StartMatchTimer()
        {
            MatchDurationDispatchTimer.Start();
            _checkGameCompleteTimer.Start();
        }

        /// <summary>
        /// Starts the countdown and tells the show service it began. The show service may be null
        /// if Initialize has not run.
        /// </summary>
        protected virtual void StartMatchCountdownTimer()
        {
            CountDownDurationDispatchTimer.Start();
            ShowEventService?.OnCountdownStart(this);
        }
        /// <summary>
        /// Stops the countdown first, then the match timer and its companion timers.
        /// </summary>
        protected void StopTimers()
        {
            StopMatchCountdownTimer();
            StopMatchTimer();
        }

        protected void StopMatchCountdownTimer()
        {
            CountDownDurationDispatchTimer.Stop();
        }

        /// <summary>
        /// Stops the duration timer along with the game-complete, device-status, device-score and
        /// team-score timers. The score-details timer keeps running.
        /// </summary>
        protected void StopMatchTimer()
        {
            MatchDurationDispatchTimer.Stop();
            _checkGameCompleteTimer.Stop();
            _checkHostDeviceStatusesTimer.Stop();
            _updateMobileDeviceScoresTimer.Stop();
            _updateMobileTeamScoresTimer.Stop();
        }

        /// <summary>
        /// On each countdown tick the countdown is announced as changed. When the countdown
        /// finishes, the handler switches to MatchActive, stops the countdown, starts the match
        /// timer and tells the show service about the countdown end, the match start and every
        /// device entering the game.
        /// </summary>
        void CountDownDurationDispatchTimer_Tick(object sender, DurationDispatchTimerTickEventArgs e)
        {
            OnPropertyChanged(x => CountDownDurationDispatchTimer);

            if (e.IsFinished)
            {
                OnPropertyChanged(x => MatchDurationDispatchTimer);
                OnPropertyChanged(x => HideMissionTimer);
                State = MatchPlayState.MatchActive;
                StopMatchCountdownTimer();
                ShowEventService?.OnCountdownEnd(this);
                StartMatchTimer();
                ShowEventService?.OnMatchStart();

                foreach (var device in this.TeamHostDevices)
                {
                    ShowEventService?.OnDeviceEntersGame(device);
                }
            }

            // Throttles re-sending of the start command. With 250 ms ticks, the first tick sends
            // and resets the value to 1 s; the next ticks leave 750, 500, 250 and then 0 ms, and
            // at 0 it sends again. This also runs on the finishing tick.
            if ((_remainingTime -= e.TimeSinceLastTick) > TimeSpan.Zero) return;
            _remainingTime = TimeSpan.FromSeconds(1);
            SendSessionStart(e.RemainingTimeSpan);
        }

        /// <summary>
        /// Announces the timer changes, prunes old notifications and forwards significant ticks to
        /// the show service. An infinite match returns before the finish check, so only a finite
        /// duration calls StopMatch.
        /// </summary>
        protected virtual void MatchDurationDispatchTimer_Tick(object sender, DurationDispatchTimerTickEventArgs e)
        {
            OnPropertyChanged(x => MatchDurationDispatchTimer);
            OnPropertyChanged(x => HideMissionTimer);
            RemoveOldNotifications();
            if (e.IsSignificantTick) ShowEventService?.Match_Tick(sender, e);
            if (MatchDurationDispatchTimer.IsInifinite) return;

            if (e.IsFinished)
            {
                StopMatch();
            }
        }

        /// <summary>
        /// Clears the match log and resets the starting values of every team host device.
        /// </summary>
        protected virtual void ResetStartingValues()
        {
            MatchLog.RemoveAll();
            foreach (var hostDevice in TeamHostDevices)
            {
                hostDevice.ResetStartingMatchValues();
            }
        }

        private void SelectHostDevice(MatchHostDeviceViewModel hostDevice)
        {
            SelectedHostDevice = hostDevice;
        }

        /// <summary>
        /// Passing true subscribes the handlers and false removes them. Sync requests and device
        /// resets share OnHostDeviceSynced.
        /// </summary>
        protected void ChangeEventSubscription(bool subscribe)
        {
            EventHub.ChangeSubscription<ClientSyncRequest>(OnHostDeviceSynced, subscribe);
            EventHub.ChangeSubscription<ClientDeviceReset>(OnHostDeviceSynced, subscribe);
            EventHub.ChangeSubscription<ClientEventHit>(OnClientEventHitDamaged, subscribe);
            EventHub.ChangeSubscription<ClientEventKilled>(OnClientEventKilled, subscribe);
            EventHub.ChangeSubscription<ClientEventHealed>(OnClientEventHealed, subscribe);
            EventHub.ChangeSubscription<ClientEventRespawned>(OnClientEventRespawned, subscribe);
            EventHub.ChangeSubscription<ClientEventStartGame>(OnClientEventStartGame, subscribe);
            EventHub.ChangeSubscription<ClientEventEndGame>(OnClientEventEndGame, subscribe);
            EventHub.ChangeSubscription<ClientEventServerRespawn>(OnClientEventServerRespawn, subscribe);
            EventHub.ChangeSubscription<ClientEventServerKill>(OnClientEventServerKill, subscribe);
            EventHub.ChangeSubscription<ClientEventServerHeal>(OnClientEventServerHeal, subscribe);
            EventHub.ChangeSubscription<ClientEventServerDamage>(OnClientEventServerDamage, subscribe);
            EventHub.ChangeSubscription<ClientIrTacticalStatus>(OnClientIrTacticalStatus, subscribe);
        }

        /// <summary>
        /// Unlike StartTimer, this sends the start once without repeating it, with the time left in
        /// milliseconds. For example, 4.5 s gives 4500.
        /// </summary>
        protected void SendSessionStart(TimeSpan timeToStart)
        {
            new ServerStartGame(MatchSessionId, (int)timeToStart.TotalMilliseconds).Send();
        }

        /// <summary>
        /// Runs under a lock on this instance and does nothing after the first disposal. For
        /// managed disposal it marks isDisposing, wakes any waiting save thread so it exits,
        /// disposes the handle and then disposes the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (Disposed) return;

                if (disposing)
                {
                    isDisposing = true;

                    if (_saveHandle != null)
                    {
                        _saveHandle.Set();
                        _saveHandle.Dispose();
                    }
                }

                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Updates the flag first, then sends the lobby-usage command repeatedly with the same
        /// value.
        /// </summary>
        protected virtual void WeaponCheckSet(bool weaponCheckOn)
        {
            WeaponCheckOn = weaponCheckOn;
            new ServerSetLobbyUsage(weaponCheckOn).SendRepeated();
        }

        /// <summary>
        /// Stamps the insert time used by RemoveOldNotifications and puts the message at index 0 on
        /// the UI thread, so the newest notification comes first.
        /// </summary>
        public void AddNotification(INotificationMessage message)
        {
            message.InsertedOn = DateTime.Now;
            Notifications.InsertOnUi(0, message);
        }

        public void RemoveNotification(INotificationMessage message)
        {
            Notifications.RemoveOnUi(message);
        }

        public virtual void AddLog(LogItemViewModel loggedMessage, bool displayOnStatus)
        {
            MatchLog.AddLog(loggedMessage);
        }

        public virtual void RemoveLog(LogItemViewModel loggedMessage)
        {
            MatchLog.RemoveLog(loggedMessage);
        }

        private void RemoveOldNotifications()
        {
            // The expired notifications are copied with ToList before any are removed, so the
            // collection is not changed while it is being enumerated. With the cutoff at 8
            // seconds, at 10:00:09 anything inserted before 10:00:01 is removed.
            foreach (var notification in Notifications.Where(x => x.InsertedOn < DateTime.Now.AddSeconds(-NotificationDisplaySeconds)).ToList())
            {
                Notifications.Remove(notification);
            }
        }

        /// <summary>
        /// Called from the one-second timer on a thread-pool thread. It sends every team host
        /// device's score in one batch while the match is active and not complete.
        /// </summary>
        public void UpdateMobileScoresThread()
        {
            if (this.IsMatchActive && !this.IsMatchComplete)
            {
                MobilePushService.UpdateMultipleDeviceScores(this.TeamHostDevices.Select(x => x.ToScore()));
            }
        }

        private void UpdateMobileTeamScoresThread()
        {
            if (this.IsMatchActive && !this.IsMatchComplete)
            {
                MobilePushService.UpdateTeamScores(ScoreViewModel.MatchTeamScores());
            }
        }

        private void UpdateMobileScoreDetailsThread()
        {
            if (this.IsMatchActive && !this.IsMatchComplete)
            {
                MobilePushService.UpdateScoreDetails(ScoreViewModel.MatchScoreDetails());
            }
        }

        protected virtual void OnSaveComplete()
        { }

        void OnHostDeviceSynced(ISerialMessage message)
        {
            HostDeviceSynced(message.SourceAddress);
        }

        /// <summary>
        /// Runs only in the MatchActive or Inactive state and only for a team host device with this
        /// Zigbee address. The device's existing events are marked as coming before the reload,
        /// then it is reloaded and started if the match is active.
        /// </summary>
        void HostDeviceSynced(string zigbeeAddress)
        {
            if (State != MatchPlayState.MatchActive && State != MatchPlayState.Inactive) return;
            var hostDeviceViewModel = TeamHostDevices.FirstOrDefault(hd => zigbeeAddress == hd.ZigbeeAddress);
            if (hostDeviceViewModel == null) return;
            hostDeviceViewModel.GetMatchEvents().ForEach(x => x.EventOccuredBeforeReload = true);
            ReloadMatchHostDevice(hostDeviceViewModel, State == MatchPlayState.MatchActive);
            // Records the elapsed second of the reload. Math.Round uses banker's rounding here:
            // 12.3 s becomes 13, 12.0 s gives 12.5 and rounds to 12, and 13.0 s gives 13.5 and
            // rounds to 14.
            hostDeviceViewModel.ReloadSecondsFromStart = (short)Math.Round(MatchDurationDispatchTimer.ElapsedTimeSpan.TotalSeconds + 0.5);
        }

        protected virtual void ReloadMatchHostDevice(MatchHostDeviceViewModel matchHostDeviceViewModel, bool start)
        {
            matchHostDeviceViewModel.ReloadMatch(new MatchPageViewModelContext(this, matchHostDeviceViewModel), start);
        }

        /// <summary>
        /// A hit that yields no match event may come from a target outside the game, which is
        /// checked next. Otherwise the shot or kill is executed.
        /// </summary>
        void OnClientEventHitDamaged(ClientEventHit clientEventHit)
        {
            var matchEvent = GetMatchEventFor(clientEventHit, FindHostDevice(clientEventHit));

            if (matchEvent == null)
            {
                CheckForTargetOutOfGame(clientEventHit);
            }
            else
                ExecuteMatchEvent(matchEvent);

        }

        void CheckForTargetOutOfGame(ClientEventHit clientEventHit)
        {
            if (clientEventHit == null) return;

            // Looks only in TargetsOutOfGame. A match there is passed to the show service and
            // nothing is recorded.
            var outOfGame = TargetsOutOfGame.FirstOrDefault(x => x.ZigbeeAddress == clientEventHit.SourceAddress);

            if (outOfGame == null) return;

            ShowEventService.OnTargetHitOutOfGame(outOfGame);
        }

        /// <summary>
        /// Returns null for a missing hit or device, an invalid hit context or a hit rejected by
        /// AcceptClientHitDamaged. An infected kill becomes a MatchEventKilled and any other valid
        /// hit becomes a MatchEventShot.
        /// </summary>
        MatchEventBase GetMatchEventFor(ClientEventHit clientEventHit, MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            if (clientEventHit == null || matchHostDeviceViewModel == null) return null;

            var context = ClientHitEventContextFactory.Factory(clientEventHit, this, matchHostDeviceViewModel);
            if (!context.IsValid) return null;
            if (!AcceptClientHitDamaged(context.ShooterHostDevice, matchHostDeviceViewModel)) return null;

            if (context.IsInfectedKill)
            {
                return new MatchEventKilled(context, matchHostDeviceViewModel);
            }

            return new MatchEventShot(context, matchHostDeviceViewModel);
        }

        protected virtual bool AcceptClientHitDamaged(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            return true;
        }

        protected virtual bool AcceptClientKilled(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            return true;
        }

        protected virtual bool AcceptServerKilled(MatchHostDeviceViewModel device)
        {
            return true;
        }
        /// <summary>
        /// Turns a client kill message into a MatchEventKilled. Grenade kills are recorded with no
        /// shooter and skip both the shooter lookup and AcceptClientKilled.
        /// </summary>
        void OnClientEventKilled(ClientEventKilled message)
        {
            var hostDevice = FindHostDevice(message);
            if (hostDevice == null) return;

            if (message.IsGrenadeHit)
            {
                var grenadeKilledEvent = new MatchEventKilled(this, message.EventIndex, message.SecondsFromStart, message.HitLocation, DeviceType.Grenade, null, hostDevice);
                ExecuteMatchEvent(grenadeKilledEvent);

                return;
            }

            var shooterHostDevice = FindHostDevice(message.ShotById);

            // When no shooter is found and the ShotById is 0, the killed device counts as its own
            // shooter. Any other unknown id drops the message.
            if (shooterHostDevice == null)
            {
                if (message.ShotById == 0)
                    shooterHostDevice = hostDevice;
                else
                    return;
            }

            var shooterSlaveDevice = FindSlaveDevice(shooterHostDevice, message.ShotById);

            if (shooterSlaveDevice == null)
            {
                // With ShotById 0 and no slave match, the killed device's first slave device is
                // used. The message is dropped if it has no slave devices.
                if (message.ShotById == 0)
                {
                    shooterSlaveDevice = hostDevice.MatchSlaveDevices.FirstOrDefault();
                    if (shooterSlaveDevice == null) return;
                }
                else
                    return;
            }

            if (!AcceptClientKilled(shooterHostDevice, hostDevice)) return;

            // Short-circuit evaluation means TotalKills is counted only while the announcer is
            // enabled. The sound plays only for the first kill and only when the shooter's slave
            // device type carries GunAnnouncerSupport.
            if (GunAnnouncerEnabled && ++TotalKills == 1 && shooterSlaveDevice.DeviceType.HasAttribute(typeof(GunAnnouncerSupport)))
                new ServerPlaySound(shooterHostDevice.ZigbeeAddress, shooterHostDevice.DeviceType, PlaySoundType.GunAnnouncer).Send();

            var killedEvent = new MatchEventKilled(this, message.EventIndex, message.SecondsFromStart, message.HitLocation, shooterSlaveDevice.DeviceType, shooterHostDevice, hostDevice);
            ExecuteMatchEvent(killedEvent);
        }

        /// <summary>
        /// A heal needs the healed device, the shooter host and its slave device. If any is missing
        /// the message is ignored.
        /// </summary>
        void OnClientEventHealed(ClientEventHealed message)
        {
            var hostDevice = FindHostDevice(message);
            if (hostDevice == null) return;

            var shooterHostDevice = FindHostDevice(message.ShotById);
            if (shooterHostDevice == null) return;

            var shooterSlaveDevice = FindSlaveDevice(shooterHostDevice, message.ShotById);
            if (shooterSlaveDevice == null) return;

            // Math.Abs makes the heal positive whatever sign the utility returns, so -25 becomes
            // 25.
            var healAmount = Math.Abs(DamageUtility.GetHealAmountFor(shooterSlaveDevice.DeviceType));
            var healedEvent = new MatchEventHealed(this, message.EventIndex, message.SecondsFromStart, healAmount, message.HitLocation, shooterSlaveDevice.DeviceType, shooterHostDevice, hostDevice);
            ExecuteMatchEvent(healedEvent);
        }

        void OnClientEventRespawned(ClientEventRespawned message)
        {
            var hostDevice = FindHostDevice(message);

            if (hostDevice == null) return;
            // A beacon-bump respawn is ignored for device types that carry GameInfoV2Support.
            // Other respawns are recorded.
            if (message.RespawnReason == RespawnReason.BeaconBump && hostDevice.DeviceType.HasAttribute(typeof(GameInfoV2Support))) return;

            var matchEvent =
                new MatchEventRespawn(
                    this, message.EventIndex, message.SecondsFromStart, hostDevice);
            ExecuteMatchEvent(matchEvent);
        }

        void OnClientEventStartGame(ClientEventStartGame message)
        {
            var hostDevice = FindHostDevice(message);

            if (hostDevice == null) return;

            // A start event is always recorded at zero seconds from start, whatever time the
            // message carries.
            var matchEvent = new MatchEventStarted(this, message.EventIndex, 0, hostDevice);
            ExecuteMatchEvent(matchEvent);
        }

        void OnClientEventEndGame(ClientEventEndGame message)
        {
            var hostDevice = FindHostDevice(message);

            if (hostDevice == null) return;

            var matchEvent = new MatchEventStopped(this, message.EventIndex, message.SecondsFromStart, hostDevice);
            ExecuteMatchEvent(matchEvent);
        }

        /// <summary>
        /// Server-forced respawn, heal, kill and damage messages each become the matching forced
        /// event on the sending device. Messages from unknown devices are ignored.
        /// </summary>
        void OnClientEventServerRespawn(ClientEventServerRespawn message)
        {
            var hostDevice = FindHostDevice(message);

            if (hostDevice == null) return;

            var matchEvent =
                new MatchEventForcedRespawn(this, message.EventIndex, message.SecondsFromStart, hostDevice);
            ExecuteMatchEvent(matchEvent);
        }
        void OnClientEventServerHeal(ClientEventServerHeal message)
        {
            var hostDevice = FindHostDevice(message);

            if (hostDevice == null) return;

            var matchEvent =
                new MatchEventForcedHealed(this, message.EventIndex, message.SecondsFromStart, message.AmountHealed, hostDevice);
            ExecuteMatchEvent(matchEvent);
        }

        void OnClientEventServerKill(ClientEventServerKill message)
        {
            var hostDevice = FindHostDevice(message);

            if (hostDevice == null) return;

            // Subclasses can veto a server-forced kill. The base version accepts it.
            if (!AcceptServerKilled(hostDevice)) return;

            var matchEvent =
                new MatchEventForcedKilled(this, message.EventIndex, message.SecondsFromStart, hostDevice);
            ExecuteMatchEvent(matchEvent);

        }
        void OnClientEventServerDamage(ClientEventServerDamage message)
        {
            var hostDevice = FindHostDevice(message);

            if (hostDevice == null) return;

            var matchEvent =
                new MatchEventForcedDamaged(this, message.EventIndex, message.SecondsFromStart, message.AmountDamaged, message.IsDead, hostDevice);
            ExecuteMatchEvent(matchEvent);
        }

        /// <summary>
        /// Updates the device's headband and bandolier error flags before recording a status event.
        /// </summary>
        void OnClientIrTacticalStatus(ClientIrTacticalStatus message)
        {
            var hostDevice = FindHostDevice(message);

            if (hostDevice == null) return;

            hostDevice.HeadbandError = message.SyncedHeadbandComsDown;
            hostDevice.BandolierError = message.SyncedBandolierComsDown;

            // The time is taken from the wall clock since Started, truncated to a short, so a
            // match started 95.6 s ago gives 95. Before the match starts it is 0.
            var secondsFromStart = Started.HasValue ? (short)(DateTime.Now - Started.Value).TotalSeconds : (short)0;

            var matchEvent =
                new MatchEventReportStatusIrTactical(this, secondsFromStart, hostDevice, message);
            ExecuteMatchEvent(matchEvent);
        }
        #endregion
    }
}
