/*
 * Backs the Play page: the constructor pulls its services from the container, wires commands and
 * collections, loads system information and armory devices synchronously, then queues the
 * remaining loads onto the thread pool. Bindable state is read and written through
 * GetValue/SetValue keyed by property expressions, and the extra expressions passed to SetValue
 * name the derived properties that change with it, such as HideSetupScreen for every popup flag.
 * The background load runs in a fixed order because the default mission depends on the queued
 * matches. Two cancellable BackgroundWorkers carry the live-load and gear-swap work.
 */
namespace TalroDor.Desktop.ViewModels
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Windows.Input;
    using PelbeNo.Common;
    using PelbeNo.Common.Enums;
    using PelbeNo.Windows.Collections;
    using TalroDor.Common.Enums;
    using TalroDor.Data;
    using TalroDor.Data.Services;
    using TalroDor.Desktop.ViewModels;
    using TalroDor.Common.Extensions;
    using PelbeNo.Common.Extensions;
    using Container = PelbeNo.Common.Container;

    public partial class PlayPageViewModel : IcePageViewModel<PlayPageViewModel>, IPlayPage
    {
        #region Fields

        readonly PelbeNo.Common.Services.IProcessService _processService;
        readonly IGameModeService _gameModeService;
        readonly IMatchService _matchService;
        readonly Data.Services.ISystemInformationService _systemInformationService;
        readonly IArmoryService _armoryService;
        readonly PelbeNo.Common.Interfaces.INotificationService _notificationService;
        readonly BackgroundWorker _liveLoadWorker;
        readonly BackgroundWorker _swapPlayerWorker;
        List<DeviceType> _incompatibleLiveLoadDeviceTypes = new List<DeviceType> { DeviceType.Pistol, DeviceType.Sniper, DeviceType.SMG, DeviceType.Vest, DeviceType.ManDown, DeviceType.Grenade };
        /// <summary>
        /// True from the constructor, before commands and collections exist, until the thread-pool
        /// load finishes; it is cleared only after every background step has returned.
        /// </summary>
        bool _isInitalizing;
        const int MissionHistoryLimit = 5;
        #endregion

        #region Properties
        public PrintViewModel PrintViewModel { get => GetValue<PrintViewModel>(c => c.PrintViewModel); set => SetValue<PrintViewModel>(c => c.PrintViewModel, value); }
        public List<MatchSetupMode> AvailableModes { get; set; }
        /// <summary>
        /// If no game-play item is selected, the null-conditional gives null, which is not
        /// Tournament, so the result then depends only on the "Shows" license feature.
        /// </summary>
        public bool AreShowsEnabled => LicenseProvider.IsFeatureEnabled("Shows") && SelectedGamePlayItemViewModel?.Category != GameModeCategory.Tournament;
        public ObservableCollection<GamePlayItemViewModel> AvailableGamePlayItemViewModels
        { get => GetValue<ObservableCollection<GamePlayItemViewModel>>(c => c.AvailableGamePlayItemViewModels); set => SetValue<ObservableCollection<GamePlayItemViewModel>>(c => c.AvailableGamePlayItemViewModels, value); }
        public ConcurrentObservableCollection<FacilitySessionViewModel> AvailableSessions
        { get => GetValue<ConcurrentObservableCollection<FacilitySessionViewModel>>(c => c.AvailableSessions); set => SetValue<ConcurrentObservableCollection<FacilitySessionViewModel>>(c => c.AvailableSessions, value); }
        public ConcurrentObservableCollection<GameModeViewModel> AvailableMissions
        { get => GetValue<ConcurrentObservableCollection<GameModeViewModel>>(c => c.AvailableMissions); set => SetValue<ConcurrentObservableCollection<GameModeViewModel>>(c => c.AvailableMissions, value); }
        public ObservableCollection<MatchSetupViewModel> QueuedMissions
        { get => GetValue<ObservableCollection<MatchSetupViewModel>>(c => c.QueuedMissions); set => SetValue<ObservableCollection<MatchSetupViewModel>>(c => c.QueuedMissions, value); }
        public ObservableCollection<MatchSetupViewModel> MissionHistory
        {
            get => GetValue<ObservableCollection<MatchSetupViewModel>>(c => c.MissionHistory);
            // Replacing the history collection also announces MissionsPlayedDisplay and
            // MissionsPlayedTimeDisplay, since both are derived from it.
            set => SetValue<ObservableCollection<MatchSetupViewModel>>(c => c.MissionHistory, value, c => c.MissionsPlayedDisplay, c => c.MissionsPlayedTimeDisplay);
        }
        /// <summary>
        /// Yields queued missions first, then history. Each enumeration reads the current
        /// collections again, and Enumerable.Concat throws if either property is null.
        /// </summary>
        public IEnumerable<MatchSetupViewModel> QueuedAndHistoryMissions => QueuedMissions.Concat(MissionHistory);
        public List<HostDeviceGroupViewModel> AvailableHostDeviceGroups
        {
            get
            {
                // Locks on this instance so the two master group lists are read in one consistent
                // pass with any other code that locks the same object.
                lock (this)
                {
                    // Example: in an online or unranked mode with mission history shown, the
                    // result is the session groups plus only the Shared armory groups. Otherwise
                    // it is every armory group. Hidden groups are then removed in either case.
                    IEnumerable<HostDeviceGroupViewModel> groups = IsRankedOrUnrankedSessionPlay
                        ? MasterSessionHostDeviceGroups.Concat(MasterArmoryHostDeviceGroups.Where(x => x.Type == ArmoryGroupType.Shared))
                        : MasterArmoryHostDeviceGroups;
                    // ToList returns a new list on each read, so callers get a snapshot rather
                    // than a live view.
                    return groups.Where(x => x.Type != ArmoryGroupType.Hidden).ToList();
                }
            }
        }
        /// <summary>
        /// Both parts must hold. An unranked mode with ShowMissionHistory false yields false, and
        /// AvailableHostDeviceGroups falls back to armory groups.
        /// </summary>
        bool IsRankedOrUnrankedSessionPlay => (SelectedMatchSetupModeViewModel.IsOnline || SelectedMatchSetupModeViewModel.IsUnranked) && ShowMissionHistory;
        public MatchSetupViewModel SelectedMatchSetupViewModel
        {
            get => GetValue<MatchSetupViewModel>(c => c.SelectedMatchSetupViewModel);
            // These steps run on every assignment, including assigning the current value again. In
            // that case the same mission is unloaded and then loaded again.
            set
            {
                SelectedMatchSetupViewModel?.PageUnloaded();
                // Runs before the new value is stored, so it sees the outgoing mission as the
                // current selection.
                SaveDirtyMission();
                SetValue<MatchSetupViewModel>(c => c.SelectedMatchSetupViewModel, value, c => c.CanChangeMission, c => c.IsEnabled, c => c.CanSwapTeams, c => c.HideSetupScreen, c => c.MissionIconPath, c => c.IsMissionLoadedOrComplete);
                // A mission chosen while the page is not loaded gets no PageLoaded call here.
                if (IsPageLoaded) SelectedMatchSetupViewModel?.PageLoaded();
            }
        }
        /// <summary>
        /// LivePlayerAssignmentPopupOpen announces this property when it changes.
        /// </summary>
        public bool HasPopupOpen => ShowSwapEquipmentPopup || LivePlayerAssignmentPopupOpen;
        public GameModeViewModel HoveredMission
        { get => GetValue<GameModeViewModel>(c => c.HoveredMission); set => SetValue<GameModeViewModel>(c => c.HoveredMission, value, c => c.HoveredMissionIconPath); }
        public bool IsModePopupOpen
        { get => GetValue<bool>(c => c.IsModePopupOpen); set => SetValue<bool>(c => c.IsModePopupOpen, value, c => c.HideSetupScreen); }
        public bool IsGamePlayPopupOpen
        { get => GetValue<bool>(c => c.IsGamePlayPopupOpen); set => SetValue<bool>(c => c.IsGamePlayPopupOpen, value, c => c.HideSetupScreen); }
        public bool IsSessionPopupOpen
        { get => GetValue<bool>(c => c.IsSessionPopupOpen); set => SetValue<bool>(c => c.IsSessionPopupOpen, value, c => c.HideSetupScreen); }
        /// <summary>
        /// Standard is the fallback, so the result is true only when the session mode resolves to
        /// IconSelection.
        /// </summary>
        public bool UseIconMissionSelection => GetSessionModeOrDefault(SessionMode.Standard) == SessionMode.IconSelection;
        #endregion

        #region Commands
        public ICommand ChangePageByTypeCommand { get => GetValue<ICommand>(c => c.ChangePageByTypeCommand); set => SetValue<ICommand>(c => c.ChangePageByTypeCommand, value); }
        public ICommand SelectModeCommand { get => GetValue<ICommand>(c => c.SelectModeCommand); set => SetValue<ICommand>(c => c.SelectModeCommand, value); }
        public ICommand SelectGamePlayCommand { get => GetValue<ICommand>(c => c.SelectGamePlayCommand); set => SetValue<ICommand>(c => c.SelectGamePlayCommand, value); }
        public ICommand SelectSessionCommand { get => GetValue<ICommand>(c => c.SelectSessionCommand); set => SetValue<ICommand>(c => c.SelectSessionCommand, value); }
        public ICommand SelectMissionCommand { get => GetValue<ICommand>(c => c.SelectMissionCommand); set => SetValue<ICommand>(c => c.SelectMissionCommand, value); }
        public ICommand CreateSessionsInBarracksCommand { get => GetValue<ICommand>(c => c.CreateSessionsInBarracksCommand); set => SetValue<ICommand>(c => c.CreateSessionsInBarracksCommand, value); }
        public ICommand RefreshSessionsCommand { get => GetValue<ICommand>(c => c.RefreshSessionsCommand); set => SetValue<ICommand>(c => c.RefreshSessionsCommand, value); }
        public ICommand PrintCommand { get => GetValue<ICommand>(c => c.PrintCommand); set => SetValue<ICommand>(c => c.PrintCommand, value); }
        public ICommand MoveMissionUpCommand { get => GetValue<ICommand>(c => c.MoveMissionUpCommand); set => SetValue<ICommand>(c => c.MoveMissionUpCommand, value); }
        public ICommand MoveMissionDownCommand { get => GetValue<ICommand>(c => c.MoveMissionDownCommand); set => SetValue<ICommand>(c => c.MoveMissionDownCommand, value); }
        public ICommand DeleteMissionCommand { get => GetValue<ICommand>(c => c.DeleteMissionCommand); set => SetValue<ICommand>(c => c.DeleteMissionCommand, value); }
        public ICommand WeaponCheckCommand { get => GetValue<ICommand>(c => c.WeaponCheckCommand); set => SetValue<ICommand>(c => c.WeaponCheckCommand, value); }
        public ICommand AutoAssignCommand { get => GetValue<ICommand>(c => c.AutoAssignCommand); set => SetValue<ICommand>(c => c.AutoAssignCommand, value); }
        public ICommand ResetCommand { get => GetValue<ICommand>(c => c.ResetCommand); set => SetValue<ICommand>(c => c.ResetCommand, value); }
        public ICommand SwapTeamsCommand { get => GetValue<ICommand>(c => c.SwapTeamsCommand); set => SetValue<ICommand>(c => c.SwapTeamsCommand, value); }
        public ICommand AddMissionCommand { get => GetValue<ICommand>(c => c.AddMissionCommand); set => SetValue<ICommand>(c => c.AddMissionCommand, value); }
        public ICommand DuplicateMissionCommand { get => GetValue<ICommand>(c => c.DuplicateMissionCommand); set => SetValue<ICommand>(c => c.DuplicateMissionCommand, value); }
        public ICommand AssignLivePlayerCommand { get => GetValue<ICommand>(c => c.AssignLivePlayerCommand); set => SetValue<ICommand>(c => c.AssignLivePlayerCommand, value); }
        public ICommand SelectLivePlayerAssignmentRoleCommand { get => GetValue<ICommand>(c => c.SelectLivePlayerAssignmentRoleCommand); set => SetValue<ICommand>(c => c.SelectLivePlayerAssignmentRoleCommand, value); }
        public ICommand SwapLiveMissionGearCommand { get => GetValue<ICommand>(c => c.SwapLiveMissionGearCommand); set => SetValue<ICommand>(c => c.SwapLiveMissionGearCommand, value); }
        public bool LivePlayerAssignmentPopupOpen
        {
            get => GetValue<bool>(c => c.LivePlayerAssignmentPopupOpen); set
            {
                SetValue<bool>(c => c.LivePlayerAssignmentPopupOpen, value, c => c.HasPopupOpen);
                // Every assignment of true reloads the available players, even if the popup was
                // already open. Closing the popup does not reload them.
                if (value) LoadLiveAvailablePlayers();
            }
        }
        /// <summary>
        /// A plain auto-property that raises no change notification, so bindings will not see its
        /// updates.
        /// </summary>
        HostDeviceViewModel SelectedLiveLoadHostDevice { get; set; }
        public GameModeTeamRoleViewModel SelectedLivePlayerAssignmentRole
        { get => GetValue<GameModeTeamRoleViewModel>(c => c.SelectedLivePlayerAssignmentRole); set => SetValue<GameModeTeamRoleViewModel>(c => c.SelectedLivePlayerAssignmentRole, value); }
        public bool LoadingAvailableLivePlayers
        {
            get => GetValue<bool>(c => c.LoadingAvailableLivePlayers);
            // Changing the loading flag also announces the error display properties, since they
            // are derived from it.
            set => SetValue<bool>(c => c.LoadingAvailableLivePlayers, value, c => c.DisplayLiveLoadErrorMessage, c => c.LiveLoadErrorMessage);
        }
        public bool LoadingSwappedPlayer
        { get => GetValue<bool>(c => c.LoadingSwappedPlayer); set => SetValue<bool>(c => c.LoadingSwappedPlayer, value); }
        #endregion

        /// <summary>
        /// Passes the Play display title and the Play page type to the base page.
        /// </summary>
        public PlayPageViewModel(ICommand changePageByTypeCommand) : base(PelbeNo.Common.Languages.DisplayResources.Play, PelbeNo.Windows.Enums.IcePageType.Play)
        {
            _processService = Container.GetObject<PelbeNo.Common.Services.IProcessService>();
            _gameModeService = Container.GetObject<IGameModeService>();
            _matchService = Container.GetObject<IMatchService>();
            _systemInformationService = Container.GetObject<Data.Services.ISystemInformationService>();
            _armoryService = Container.GetObject<IArmoryService>();
            _notificationService = Container.GetObject<PelbeNo.Common.Interfaces.INotificationService>();
            PrintViewModel = new PrintViewModel(this);
            // Exposes the print view model's own command instance, so both properties refer to the
            // same command.
            PrintCommand = PrintViewModel.PrintCommand;
            _isInitalizing = true;
            ChangePageByTypeCommand = changePageByTypeCommand;
            SetupCommands();
            SetupCollections();
            // Set before the synchronous loads and cleared only by the thread-pool work item, so
            // the loading state covers both phases.
            IsLoadingContent = true;
            // These two loads run on the constructing thread before any background work is queued.
            LoadSystemInformation();
            LoadArmoryDevices();
            // The async lambda returns to the thread pool at its first await. The steps after
            // LoadQueuedMissions continue when that call completes, still in the order written.
            ThreadPool.QueueUserWorkItem(async s =>
            {
                // Non-blocking calls.
                LoadMissionHistory();
                //Default selected mission relies on any queued sessions, load them first.
                List<Match> workerThreadQueuedMatches = await LoadQueuedMissions();
                LoadDefaultMission(workerThreadQueuedMatches);
                LoadSessions(true);
                // Also runs whenever LivePlayerAssignmentPopupOpen is set to true.
                LoadLiveAvailablePlayers();
                // If any earlier step throws, these two lines are skipped and both flags stay
                // true.
                _isInitalizing = false;
                IsLoadingContent = false;
            });
            // The license feature key is the class name string from nameof. It is assigned after
            // the work item is queued, so background steps may run before this value is set.
            IsLiveLoadEnabled = LicenseProvider.IsFeatureEnabled(nameof(SessionManagementUnrankedPageViewModel));
            _liveLoadWorker = new BackgroundWorker();
            // The handler forwards the DoWorkEventArgs, giving LiveLoadThread access to the
            // argument, the result and the cancellation flag.
            _liveLoadWorker.DoWork += (s, e) => LiveLoadThread(e);
            // Allows CancelAsync, which sets CancellationPending for the handler to observe.
            // Without it, CancelAsync throws InvalidOperationException.
            _liveLoadWorker.WorkerSupportsCancellation = true;
            _swapPlayerWorker = new BackgroundWorker();
            // Same pattern as the live-load worker, with the gear swap run through its own worker
            // and handler.
            _swapPlayerWorker.DoWork += (s, e) => SwapGearThread(e);
            _swapPlayerWorker.WorkerSupportsCancellation = true;
        }
    }
}
