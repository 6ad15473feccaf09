/*
 * Drives one live laser-tag match view for the desktop and mobile clients. The constructor reads
 * the setup page, builds the scoring strategy for the winning mode and fits the zoom to the
 * window. Start, stop and completion checks pass through the base match class into the
 * ScoreViewModel. StopMatch sends end-of-match radio commands on a worker thread, holds the final
 * board for 5 s and then asks for the winning team. Desktop finishes that step through the
 * message-box validator; mobile pushes winner options and finishes later in
 * UploadMobileMatchResult. Zoom comes from window size, team panel counts and zoom events.
 */
using TalroDor.Common.Extensions;
using TalroDor.Common.Helpers;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using System.Collections.Generic;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Mobile.Common;
using TalroDor.Mobile.Common.Data;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using PropertyChanged;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Star;
using PelbeNo.Windows;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Services;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;
using IcePageType = PelbeNo.Windows.Enums.IcePageType;
using PageNavigationEventArgs = PelbeNo.Windows.EventArguments.PageNavigationEventArgs;
using PelbeNo.Common.Collections;
using TalroDor.Common;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.MatchEvents;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.Mobile.Services;

namespace TalroDor.Desktop.ViewModels
{
    [AddINotifyPropertyChangedInterface]
    public class MatchStandardPageViewModel : MatchPageViewModel, IMatch
    {
        /// <summary>
        /// Upper bound of ZoomLevel, used by AlterZoom and GetTeamZoomLevel and as the first size
        /// tried when fitting panels.
        /// </summary>
        private const double MaximumZoom = 2.0;

        /// <summary>
        /// Lower bound of ZoomLevel; OnZoomChanged also uses this 0.25 value as its step size.
        /// </summary>
        private const double MinimumZoom = 0.25;

        /// <summary>
        /// Resolved from the container when the instance is created. ValidateMatchWinningTeam
        /// returns early when this is null, on both the desktop and mobile paths.
        /// </summary>
        private readonly IMessageBoxService _messageBoxService = PelbeNo.Common.Container.GetObject<IMessageBoxService>();

        /// <summary>
        /// Receives state changes, score details and winner options for the mobile client.
        /// </summary>
        private readonly IMobilePushService _mobilePushService = PelbeNo.Common.Container.GetObject<IMobilePushService>();

        private readonly IExportService _exportService = PelbeNo.Common.Container.GetObject<IExportService>();

        /// <summary>
        /// Milliseconds a device may go without a new status before CheckHostDeviceStatuses flags
        /// it; the constructor sets it to 20000.
        /// </summary>
        private readonly int _maximumNonResponsiveDeviceTime;

        /// <summary>
        /// Runs the single-argument constructor in full first, so IsMobile is still false during
        /// Initialize and the first zoom fit.
        /// </summary>
        public MatchStandardPageViewModel(MatchSetupViewModel matchSetupPage, bool isMobile = false) : this(matchSetupPage)
        {
            IsMobile = isMobile;
        }

        public MatchStandardPageViewModel(MatchSetupViewModel matchSetupPage)
        {
            // The commands and collection are created before Initialize and the score setup, so
            // nothing later finds them null.
            NextMissionRules = new ConcurrentObservableCollection<GameModeRuleViewModel>();
            AlterZoomCommand = new RelayCommand(p => AlterZoom(double.Parse(p.ToString())), p => ZoomEnabled);
            ShowCommandsCommand = new RelayCommand(p => ShowCommands((MatchHostDeviceViewModel)p));
            LeaveMatchPageCommand = new RelayCommand(p => OnLeaveMatchPage());
            DeselectAllSelectedHostDevicesCommand = new RelayCommand(DeselectAllSelectedHostDevices);

            ShowBackground = true;
            ZoomEnabled = true;
            // Starting zoom only; the ApplicationWindowSize assignment below refits it unless the
            // window size is empty.
            ZoomLevel = 0.75;
            DisplayVerticalToggle = true;
            Parent = matchSetupPage;
            NextMissionTitle = DisplayResources.ConfiguringNextMission;

            EventHub.Subscribe<AlternateWindowChangedEventArgs>(OnAlternateWindowChangedEventArgs);
            EventHub.Subscribe<ZoomChangedEventArgs>(OnZoomChanged);
            EventHub.Subscribe<BackgroundToggleEventArgs>(OnBackgroundToggle);
            EventHub.Subscribe<UpdateDeviceConnectionStatus>(OnUpdateDeviceConnectionStatus);

            _maximumNonResponsiveDeviceTime = 20000;

            // Runs before the window size, score model and print flag are set, because those steps
            // read Teams, WinningMode and the team groups.
            Initialize(matchSetupPage, true);

            AssignCurrentApplicationWindowSize();
            // GetScoreViewModel throws ArgumentOutOfRangeException for an unhandled winning mode,
            // which makes construction fail.
            ScoreViewModel = GetScoreViewModel();
            ScoreViewModel.Init();
            // True only on the completed-matches page with the licence feature on; StopMatch
            // computes it again.
            CanPrint = GetCanPrint();
        }

        private MatchSetupViewModel Parent { get; set; }

        public ICommand ShowCommandsCommand { get; set; }

        public ICommand AlterZoomCommand { get; protected set; }

        public ICommand LeaveMatchPageCommand { get; set; }

        public double ZoomLevel { get; set; }

        public bool ZoomEnabled { get; protected set; }

        public bool DisplayVerticalToggle { get; set; }

        /// <summary>
        /// Computed value with no setter, so OnParentPropertyChanged and the completion steps raise
        /// its change by hand. Example: rules shown, an alternate window open and no active match
        /// gives true.
        /// </summary>
        public bool ShowSummary => Parent.ShowRules && AlternateWindowHelper.HasOpenAlternateWindows && !IsMatchActive;

        public bool ShowBackground { get; set; }

        /// <summary>
        /// False only for the five listed modes, whose mission icon stays hidden.
        /// </summary>
        public bool ShowMissionIcon => !(GameModeType == GameModeType.ConvoyAmmo ||
                                         GameModeType == GameModeType.Zombie ||
                                         GameModeType == GameModeType.Infected ||
                                         GameModeType == GameModeType.Borg ||
                                         GameModeType == GameModeType.Donation);

        /// <summary>
        /// Since &amp;&amp; binds tighter than ||, this is the negated list of modes or-ed with the
        /// Custom clause. Any mode outside the listed set gives true.
        /// </summary>
        public bool ShowMatchScoreDetail => !(GameModeType == GameModeType.Terminator ||
                                              GameModeType == GameModeType.Borg ||
                                              GameModeType == GameModeType.Hacker ||
                                              GameModeType == GameModeType.ConvoyAmmo ||
                                              GameModeType == GameModeType.GunUp ||
                                              GameModeType == GameModeType.Plot ||
                                              GameModeType == GameModeType.Zombie ||
                                              GameModeType == GameModeType.Infected ||
                                              GameModeType == GameModeType.Donation ||
                                              GameModeType == GameModeType.AmmoDrop ||
                                              GameModeType == GameModeType.ShipAssault ||
                                              GameModeType == GameModeType.DeathMarchGauntlet) ||
                                              GameModeType == GameModeType.Custom
                                              && WinningModeFeatureComponentExtension.SpecialCustomWinningModes.Contains(WinningMode);

        /// <summary>
        /// Gives a colour only when exactly one team is a winner; no winner or a shared win both
        /// give TeamColor.None.
        /// </summary>
        public TeamColor WinningTeamColor
        {
            get
            {
                var hasSingleWinningTeam = Teams.Count(c => c.Winner) == 1;
                return hasSingleWinningTeam ? Teams.First(x => x.Winner).ColorBrush.ToTeamColor() : TeamColor.None;
            }
        }

        /// <summary>
        /// One winner gives its name. Two winners named A and B give "A, B". No winner gives the
        /// MissionOver text.
        /// </summary>
        public string WinningTeamDisplay
        {
            get
            {
                var count = Teams.Count(c => c.Winner);
                var hasSingleWinningTeam = count == 1;
                if (hasSingleWinningTeam) return Teams.First(x => x.Winner).Name;

                var hasMultipleWinningTeam = count > 1;
                if (hasMultipleWinningTeam) return string.Join(", ", Teams.Where(x => x.Winner).Select(x => x.Name));

                return DisplayResources.MissionOver;
            }
        }

        public bool HasDeclaredWinningTeam { get; set; }

        public string NextMissionTitle { get; set; }

        public string NextMissionDuration { get; set; }

        public ConcurrentObservableCollection<GameModeRuleViewModel> NextMissionRules { get; set; }

        /// <summary>
        /// Stored through the base GetValue/SetValue store. Every set, including one with the same
        /// size, triggers SizeToFitScreen.
        /// </summary>
        private Size ApplicationWindowSize
        {
            get => GetValue<MatchStandardPageViewModel, Size>(c => c.ApplicationWindowSize);
            set
            {
                SetValue<MatchStandardPageViewModel, Size>(c => c.ApplicationWindowSize, value);
                SizeToFitScreen();
            }
        }

        public ICommand DeselectAllSelectedHostDevicesCommand { get; set; }

        public bool HasOpenAlternateWindows => AlternateWindowHelper.HasOpenAlternateWindows;

        public bool IsMobile { get; private set; }

        /// <summary>
        /// Matches the old device by ZigbeeAddress among this match's devices and hands the swap to
        /// that entry; an unknown address changes nothing.
        /// </summary>
        public void SwapGear(HostDeviceViewModel newHostDevice, HostDeviceViewModel oldHostDevice)
        {
            var target = TeamHostDevices.FirstOrDefault(x => oldHostDevice.ZigbeeAddress == x.ZigbeeAddress);
            if (target == null) return;

            target.SwapEquipment(newHostDevice);
        }

        private void DeselectAllSelectedHostDevices(object obj)
        {
            TeamHostDevices.ForEach(x => x.IsSelected = false);
        }

        /// <summary>
        /// Picks the scoring strategy for WinningMode; the strategy then decides kills, hits,
        /// completion and winners for the whole match. Example for NumberOfTickets outside
        /// ConvoyAmmo: 8 devices on the left and right sides get 8 * 2 = 16 tickets.
        /// </summary>
        private MatchScoreViewModel GetScoreViewModel()
        {
            switch (WinningMode)
            {
                case WinningMode.HighestScore:
                case WinningMode.FFAHighestScore:
                    return new MatchScoreKillsViewModel(GameModeType, MatchType, LeftSideTeamGroup, RightSideTeamGroup, WinningMode == WinningMode.FFAHighestScore);
                case WinningMode.HellsBells:
                    return new MatchScoreHellsBellsViewModel(GameModeType, MatchType, LeftSideTeamGroup, RightSideTeamGroup);
                case WinningMode.SecTeamControl:
                    return new MatchScoreDominationViewModel(this);
                case WinningMode.NumberOfTickets:
                    var ticketsPerPlayer = GameModeType == GameModeType.ConvoyAmmo ? DamageUtility.TicketsPerPlayer : 2;
                    return new MatchScoreTicketsViewModel(GameModeType, MatchType, LeftSideTeamGroup, RightSideTeamGroup, LeftSideAndRightSideHostDeviceCount * ticketsPerPlayer);
                case WinningMode.LastTeamStanding:
                    return new MatchScoreLastTeamStandingViewModel(GameModeType, MatchType, LeftSideTeamGroup, RightSideTeamGroup);
                case WinningMode.LastManStanding:
                    return new MatchScoreLastManStandingViewModel(GameModeType, MatchType, LeftSideTeamGroup, RightSideTeamGroup);
                case WinningMode.Juggernaut:
                    return new MatchScoreJuggernautViewModel(GameModeType, MatchType, LeftSideTeamGroup, RightSideTeamGroup);
                case WinningMode.JudgeDredd:
                    return new MatchScoreJudgeDreddViewModel(GameModeType, MatchType, LeftSideTeamGroup, RightSideTeamGroup, HiddenTeamGroup);
                case WinningMode.BlackHawkDown:
                    return new MatchScoreBlackHawkDownViewModel(GameModeType, MatchType, LeftSideTeamGroup, RightSideTeamGroup);
                case WinningMode.WhackAHuman:
                    return new MatchScoreBorgViewModel(this);
                case WinningMode.TheAlamo:
                    return new MatchScoreAlamoViewModel(GameModeType, MatchType, LeftSideTeamGroup, RightSideTeamGroup);
                case WinningMode.SniperTagging:
                    return new MatchScoreSniperViewModel(MatchType, LeftSideTeamGroup, RightSideTeamGroup);
                case WinningMode.WhackAMole:
                    return new MatchScoreWhackAMoleViewModel(MatchDurationDispatchTimer, this);
                case WinningMode.ReconRun:
                    return new MatchScoreReconRunViewModel(this);
                case WinningMode.BigBossTakedown:
                    return new MatchScoreBigBossViewModel(MatchType, LeftSideTeamGroup, RightSideTeamGroup);
                case WinningMode.InfectedHide:
                    return new MatchScoreInfectedViewModel(this);
                case WinningMode.JailBreak:
                    return new MatchScoreJailBreakViewModel(this, MatchDurationDispatchTimer);
                case WinningMode.Terminator:
                    return new MatchScoreTerminatorViewModel(MatchType, this);
                case WinningMode.HQAssault:
                    return new MatchScorePlatoonViewModel(this);
                case WinningMode.NukeRush:
                    return new MatchScoreRushViewModel(this);
                case WinningMode.Hacker:
                    return new MatchScoreHackerViewModel(this);
                default:
                    throw new ArgumentOutOfRangeException(nameof(WinningMode));
            }
        }

        /// <summary>
        /// Fits the zoom to the main window now and again on each main-window resize; the handler
        /// is added on every page load.
        /// </summary>
        public override void PageLoaded()
        {
            base.PageLoaded();
            AdjustZoomFromMainWindow();

            if (Application.Current.MainWindow != null)
            {
                Application.Current.MainWindow.SizeChanged += (sender, args) => AdjustZoomFromMainWindow();
            }
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();
            // Passing null closes every device command panel.
            ShowCommands(null);
        }

        public void AssignNextMission(GameModeViewModel nextMission)
        {
            NextMissionTitle = string.Format(DisplayResources.UpNext, nextMission.Name);
            // Converts the duration to minutes before formatting, so 90 s gives 1.5.
            NextMissionDuration = string.Format(DisplayResources.MissionDuration, (nextMission.Duration.TotalSeconds / 60.0));
            NextMissionRules.ClearAndAddRangeOnUi(nextMission.Rules);
        }

        public void ClearNextMission()
        {
            NextMissionTitle = DisplayResources.ConfiguringNextMission;
            NextMissionDuration = string.Empty;
            // Null-conditional in case the rule collection has been replaced with null through its
            // public setter.
            NextMissionRules?.ClearOnUi();
        }

        public void SortPlayers()
        {
            Teams.ForEach(x => x.SortPlayers());
        }

        public void ForceUpdateStatus()
        {
            TeamHostDevices.ForEach(x => x.PublishExternalUpdateStatus());
        }

        public void AssignNewPlayerEquipment(MatchSetupViewModel matchSetupViewModel)
        {
            // New gear is only taken in after the match has finished.
            if (!IsMatchComplete) return;

            // Devices on the setup page whose ZigbeeAddress is not yet in this match count as new;
            // devices already present are skipped, so running this again adds no duplicates.
            var newEquipment = matchSetupViewModel
                .TeamHostDevices
                .Where(x => TeamHostDevices.All(h => h.ZigbeeAddress != x.ZigbeeAddress))
                .ToList();

            foreach (var newEquipmentRecord in newEquipment)
            {
                var newAssignment = DetermineNewEquipmentAssignment(newEquipmentRecord);
                // Each device joins the first role of its chosen team; a team with no roles makes
                // First throw.
                var newAssignmentRole = newAssignment.Roles.First();

                newAssignmentRole.AddMatchHostDevice(new MatchHostDeviceViewModel(newEquipmentRecord, newAssignment, GameModeType, WinningMode));
            }
        }

        /// <summary>
        /// Tries four rules in order: a team holding the device's role id, then its team colour,
        /// then a team already holding a device from the same armory group, then the first team.
        /// The colour rule is used only when no two teams share a Color. With no teams at all,
        /// Teams.First throws InvalidOperationException.
        /// </summary>
        private MatchTeamViewModel DetermineNewEquipmentAssignment(HostDeviceViewModel newEquipmentRecord)
        {
            var matchingRoleId = Teams.FirstOrDefault(x => x.Roles.Any(r => r.GameModeTeamRoleId == newEquipmentRecord.Role.Id));
            if (matchingRoleId != null) return matchingRoleId;

            var allTeamColorsAreUnique = Teams.Select(x => x.Color).Distinct().Count() == Teams.Count;
            var colorExists = Teams.Select(x => x.TeamColor).Contains(newEquipmentRecord.TeamColor);
            if (allTeamColorsAreUnique && colorExists) return Teams.First(x => x.TeamColor == newEquipmentRecord.TeamColor);

            var matchingGroup = Teams.FirstOrDefault(t => t.TeamHostDevices.Any(h => h.ArmoryHostDeviceGroupId == newEquipmentRecord.ArmoryDeviceGroupId));
            if (matchingGroup != null) return matchingGroup;

            return Teams.First();
        }

        /// <summary>
        /// The parent page calls this when its state changes, because ShowSummary reads
        /// Parent.ShowRules and cannot raise its own change.
        /// </summary>
        public void OnParentPropertyChanged()
        {
            OnPropertyChanged<MatchStandardPageViewModel, bool>(c => c.ShowSummary);
        }

        public void AdjustZoomFromAlternateWindow(Size windowSize)
        {
            // Going through the property setter makes the panels refit to the alternate window's
            // size.
            ApplicationWindowSize = windowSize;
        }

        private void AdjustZoomFromMainWindow()
        {
            ApplicationWindowSize = ApplicationService.GetWindowDimensions();
        }

        /// <summary>
        /// Visible left/right teams go to whichever side holds fewer devices, with ties going left.
        /// Example: left 4 and right 3 sends the team right. Hidden or other display types go to
        /// HiddenTeamGroup, which the JudgeDredd score model also receives.
        /// </summary>
        internal override void AddTeam(MatchTeamViewModel team)
        {
            base.AddTeam(team);

            // The balance compares device counts, not team counts, so one large team can outweigh
            // two small ones.
            if (team.DisplayType == GameModeTeamDisplayType.LeftRightGroup && team.IsVisible)
            {
                //Add to smaller team group
                var leftCount = LeftSideTeamGroup.AllHostDevices.Count();
                var rightCount = RightSideTeamGroup.AllHostDevices.Count();

                if (leftCount <= rightCount)
                {
                    team.IsLeftSideTeamGroup = true;
                    LeftSideTeamGroup.Teams.Add(team);
                    return;
                }

                team.IsLeftSideTeamGroup = false;
                RightSideTeamGroup.Teams.Add(team);
            }
            else
            {
                HiddenTeamGroup.Teams.Add(team);
            }
        }

        /// <summary>
        /// A start is allowed only from the Ready state.
        /// </summary>
        protected override bool CanStartMatch()
        {
            return State == MatchPlayState.Ready;
        }

        protected override void CheckForGameComplete()
        {
            // Skipped while a stop is running or before the match has left Ready, so StopMatch is
            // never triggered twice from here.
            if (IsStopping) return;
            if (State == MatchPlayState.Ready) return;
            if (ScoreViewModel.IsGameComplete()) StopMatch();
        }

        /// <summary>
        /// Sets the error flag of each device whose last status is more than 20 s old. Example: a
        /// status received at time T shows the error once the clock passes T + 20 s. Nothing is
        /// checked while the CCM is not connected.
        /// </summary>
        protected override void CheckHostDeviceStatuses()
        {
            if (!CcmConnected) return;
            // Works on a snapshot, so changes to the device list during the loop do not disturb
            // the enumeration.
            var teamHostDeviceList = TeamHostDevices.ToList();

            foreach (var hostDevice in teamHostDeviceList)
            {
                var status = hostDevice.LatestStatus;
                var lastReceivedStatusTime = hostDevice.LatestStatusReceivedTime;
                // Devices that have never sent a status keep their current error flag.
                if (status == null) continue;

                var nonResponsiveThresholdTime = lastReceivedStatusTime?.AddMilliseconds(_maximumNonResponsiveDeviceTime);
                // A lifted comparison: when no receive time is recorded the threshold is null and
                // this is false, which clears the error.
                var isPastThreshold = nonResponsiveThresholdTime < DateTime.Now;
                hostDevice.HasHostDeviceError = isPastThreshold;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The lock and the Disposed check make a second call return at once once Disposed is
            // set.
            lock (this)
            {
                if (Disposed) return;

                if (disposing)
                {
                    // The team groups are released only on an explicit dispose, not from the
                    // finalizer path.
                    LeftSideTeamGroup?.Dispose();
                    RightSideTeamGroup?.Dispose();
                    HiddenTeamGroup?.Dispose();
                }

                base.Dispose(disposing);
            }
        }

        protected override void ResetStartingValues()
        {
            ScoreViewModel.Reset();
        }

        /// <summary>
        /// Flags the match active here and on the parent page, stamps Started and starts the
        /// timers. Tournament matches then fetch the experience multiplier that AdjustScores later
        /// applies. Score details reach the mobile client about 5 s later on a separate task.
        /// </summary>
        protected override async void StartMatch()
        {
            IsMatchActive = true;
            Parent.IsMatchActive = true;

            Started = DateTime.Now;

            AlternateWindowHelper.Instance.UpdateAlternateWindows();

            StartTimer();
            Diagnostics.GameIsStarting();

            if (MatchType == MatchType.Tournament || MatchType == MatchType.TournamentTutorial)
            {
                // Assigned after StartTimer, so early kills are scored before this value arrives;
                // it only matters in AdjustScores at the end.
                ExperienceMultipler = await WebApiService.GetExperienceModifier();
            }

            var scoreDetails = ScoreViewModel.MatchScoreDetails();
            if (scoreDetails != null)
            {
                await Task.Factory.StartNew(async () =>
                {
                    await Task.Delay(5000);
                    _mobilePushService?.UpdateScoreDetails(scoreDetails);
                });
            }
        }

        protected override void StartMatchCountdownTimer()
        {
            base.StartMatchCountdownTimer();
            // Runs after the base timer starts, so the score model's countdown lines up with it.
            ScoreViewModel.StartCountdown();
        }

        protected override void StartMatchTimer()
        {
            base.StartMatchTimer();
            ScoreViewModel.StartMatch();
            // Tells the devices that play is enabled, right after the match timer and score model
            // start.
            BroadcastServerEnable(true);
        }

        /// <summary>
        /// Returns at once if a stop is already running. The event goes out on the caller's thread,
        /// and the radio work, waits and cleanup run on a thread-pool thread. A match that was
        /// Running is held in PausedWithHooters for 5 s before it reaches Stopped.
        /// </summary>
        protected override void StopMatch()
        {
            if (IsStopping) return;
            IsStopping = true;

            // Published before any device or timer work, so listeners learn of the stop first.
            EventHub.Publish(new MatchStoppedEventArgs(this));

            ThreadPool.QueueUserWorkItem(s =>
            {
                StopTimers();
                BroadcastServerEnable(false);
                // Runs after devices are disabled and before the stop command; see
                // ActivateFindGrenadeMode.
                ActivateFindGrenadeMode();
                ZigbeeStopMatchCommand.SendRepeated();
                Diagnostics.GameIsStopping();

                // Only smart devices receive the end-game peer report, carrying their own kills
                // and hits.
                TeamHostDevices.Where(x => x.IsSmartDevice).ToList()
                    .ForEach(x => new ServerHostPeerReportEvent(x.ZigbeeAddress, CommandEventType.EndGame, 0, x.Kills, x.Hits, 0).SendRepeated(100, 3));

                ScoreViewModel.Stop();
                CanPrint = GetCanPrint();
                ShowCommands(null);

                ShowEventService?.OnMatchStop();

                //We're running the actual match on a separate thread from the main UI thread anyway
                //This allows us to keep the team view up for longer, so as to give players a chance to see the 
                //Winners and losers, as it would otherwise be very transient with the speed matches can complete
                if (State == MatchPlayState.Running)
                {
                    // This pause state and the sleep keep the final board on screen. Event
                    // subscriptions stay active until the sleep ends.
                    State = MatchPlayState.PausedWithHooters;
                    Thread.Sleep(5000);
                    ChangeEventSubscription(false);
                    State = MatchPlayState.Stopped;
                    // Winner validation and the completion flags touch UI-bound state, so they are
                    // marshalled to the UI thread.
                    UiThread.Invoke(() =>
                    {
                        ValidateMatchWinningTeam();
                        // On mobile, MVP assignment, duration and completion are left to
                        // UploadMobileMatchResult once the phone sends its winner choice.
                        if (IsMobile) return;
                        ReleaseSaveHandle();
                        AssignTeamMvps();
                        Parent.ActualDuration = MatchDurationDispatchTimer.ElapsedTimeSpan;
                        IsMatchComplete = true;
                        Parent.IsMatchComplete = true;
                        OnPropertyChanged<MatchStandardPageViewModel, bool>(c => c.ShowSummary);
                    });
                }
                else
                {
                    // A match stopped before it was Running skips the pause and the completion
                    // steps; only mobile is still asked for a winner.
                    ChangeEventSubscription(false);
                    State = MatchPlayState.Stopped;
                    if (IsMobile)
                    {
                        ValidateMatchWinningTeam();
                    }
                }

                // Buttons bound to RelayCommands read their enabled state again after the state
                // change.
                RelayCommand.FireCanExecuteChanged();

                IsStopping = false;
                IsMatchActive = false;
                Parent.IsMatchActive = false;
                Parent.IsMatchLoaded = false;
                Parent.ShowRules = true;

                CanLeaveMatch = true;
            });
        }

        private static void ActivateFindGrenadeMode()
        {
            // Broadcast to the same address string that BroadcastServerEnable uses, with IR off, a
            // red value of 255 and the hooter blast flag.
            var activateGrenadeMode = new ServerGernadeArm("000000000000FFFF")
            {
                DetonationMilliseconds = 300000,
                IrBlastPower = IrLedOuput.Off,
                Red = 255,
                BlastFlags = BlastFlags.HOOTER,
            };

            activateGrenadeMode.SendRepeated(10, 3);
        }

        private static void BroadcastServerEnable(bool isEnabled = false)
        {
            // The default false means a bare call disables the devices; StartMatchTimer passes
            // true and StopMatch false.
            var broadcastCommand = new ServerEnable("000000000000FFFF") { IsEnabled = isEnabled };
            broadcastCommand.SendRepeated(10, 3);
        }

        /// <summary>
        /// The three Accept overrides hand each kill or hit decision to the current scoring
        /// strategy.
        /// </summary>
        protected override bool AcceptClientKilled(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            return ScoreViewModel.AcceptClientKilled(shooterDevice, shotDevice);
        }

        protected override bool AcceptClientHitDamaged(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            return ScoreViewModel.AcceptClientHitDamaged(shooterDevice, shotDevice);
        }

        protected override bool AcceptServerKilled(MatchHostDeviceViewModel device)
        {
            return ScoreViewModel.AcceptServerKilled(device);
        }

        /// <summary>
        /// Winners get the winning-team multiplier and everyone else the base score. All players
        /// then get the experience modifier, which StartMatch only fetches for tournament matches.
        /// </summary>
        private void AdjustScores(MatchTeamViewModel team)
        {
            foreach (var player in team.TeamHostDevices.ToList())
            {
                if (team.Winner) player.ApplyWinningTeamMultiplier();
                else player.ApplyBaseScore();
                
                player.ApplyExperienceModifier(ExperienceMultipler);
            }
        }

        private void AlterZoom(double alterAmount)
        {
            // Clamps to 0.25–2.0. Example: 1.9 + 0.25 gives 2.15, which is cut to 2.0.
            ZoomLevel = Math.Max(MinimumZoom, Math.Min(ZoomLevel + alterAmount, MaximumZoom));
        }

        private bool IsPrintCompletedMatchFeatureEnabled()
        {
            var result = LicenseProvider.IsFeatureEnabled("PrintCompletedMatch");
            return result;
        }

        private bool GetCanPrint()
        {
            // Compares against the localized CompletedMatches text, so PageCategory must hold that
            // exact display string.
            var result = PageCategory == DisplayResources.CompletedMatches && IsPrintCompletedMatchFeatureEnabled();
            return result;
        }

        private void OnLeaveMatchPage()
        {
            // Unsubscribes from match events before asking for back navigation, so this page stops
            // reacting once it is left.
            ChangeEventSubscription(false);
            EventHub.Publish(new PageNavigationEventArgs(this, IcePageType.Default, PageNavigationFunction.Back));
        }

        /// <summary>
        /// A click on a device whose panel is closed closes every panel and then opens this one,
        /// but only in a live match. A click on a device whose panel is open, in a live match,
        /// closes just that panel. Null closes every panel.
        /// </summary>
        private void ShowCommands(MatchHostDeviceViewModel hostDevice)
        {

            if (hostDevice == null || !hostDevice.ShowCommands || !IsLiveMatch)
            {
                foreach (var device in TeamHostDevices)
                {
                    device.ShowCommands = false;
                }

                if (hostDevice != null)
                {
                    hostDevice.ShowCommands = IsLiveMatch;
                }
            }
            else if (hostDevice.ShowCommands)
            {
                hostDevice.ShowCommands = false;
            }
        }

        private void OnAlternateWindowChangedEventArgs(AlternateWindowChangedEventArgs obj)
        {
            OnPropertyChanged<MatchStandardPageViewModel, bool>(x => x.HasOpenAlternateWindows);
        }

        /// <summary>
        /// Fits player panels into the window, halving the width when there are two or more teams,
        /// and uses the smaller of the left and right zooms so both sides fit. Example: 1920x1080
        /// with 2 teams gives height 1080 - 100 - 1*75 = 905 and width (1920 - 541 - 40) / 2 =
        /// 669.5.
        /// </summary>
        public void SizeToFitScreen()
        {
            // An empty size, before any window size is known, leaves ZoomLevel unchanged.
            if (ApplicationWindowSize.IsEmpty) return;

            // Teams sit two per row, so 3 teams count as 2 rows, each taking 75 pixels of height.
            var teamRowCount = Math.Ceiling(Teams.Count / 2.0);

            const int headerHeight = 100;
            const int accessoryWidth = 541;
            const int teamPanelHeightOffset = 75;

            var twoTeamColumns = Teams.Count > 1;

            var availableHeight = ApplicationWindowSize.Height - headerHeight - (teamRowCount * teamPanelHeightOffset);

            // NOTE:: magic value 40 is the width of the scrollbar.
            var availableWidth = ApplicationWindowSize.Width - accessoryWidth - 40;

            if (twoTeamColumns) availableWidth /= 2;

            // Both sides use the same available area; only each side's device count differs.
            var leftSideZoomLevel =
                GetTeamZoomLevel(availableHeight, availableWidth, LeftSideTeamGroup.Teams.Sum(x=>x.TeamHostDevices.Count()));

            var rightSideZoomLevel =
                GetTeamZoomLevel(availableHeight, availableWidth, RightSideTeamGroup.Teams.Sum(x => x.TeamHostDevices.Count()));

            ZoomLevel = Math.Min(leftSideZoomLevel, rightSideZoomLevel);
        }

        /// <summary>
        /// Starts at 2.0 and shrinks until the devices fit the grid. Each retry adds one panel per
        /// row and takes the zoom from the width alone. Example: 669.5 x 905 with 6 devices gives a
        /// 1x2 grid at 2.0, then round(669.5 / 380, 2) - 0.01 = 1.75, which gives 2x3 = 6 and
        /// stops. The result is clamped to 0.25–2.0.
        /// </summary>
        private double GetTeamZoomLevel(double availableHeight, double availableWidth, int teamHostDeviceCount)
        {
            // @ 1.0 zoom
            const int playerPanelWidth = 190;
            const int playerPanelHeight = 165;

            try
            {
                var zoomLevel = 2.0d;

                int space;
                // The loop also ends when a grid holds no panel at all (space 0), which keeps it
                // from shrinking forever. Zero devices stop on the first pass at 2.0.
                do
                {
                    var maxPanelsPerRow = (int)(availableWidth / (zoomLevel * playerPanelWidth));
                    var maxPanelsPerColumn = (int)(availableHeight / (zoomLevel * playerPanelHeight));

                    space = maxPanelsPerRow * maxPanelsPerColumn;
                    if (teamHostDeviceCount > space)
                    {
                        // NOTE:: the following 2 lines are for scrollable team panels:
                        ++maxPanelsPerRow;
                        zoomLevel = Math.Round(availableWidth / (maxPanelsPerRow * playerPanelWidth), 2, MidpointRounding.AwayFromZero) - .01;
                    }
                }
                while (teamHostDeviceCount > space && space > 0);

                return Math.Max(MinimumZoom, Math.Min(zoomLevel, MaximumZoom));
            }
            catch (Exception)
            {
                // Any exception during the fit falls back to a zoom of 1.
                return 1;
            }
        }

        /// <summary>
        /// Resets the upload state and asks who won. Mobile gets an option list pushed and returns
        /// without setting HasDeclaredWinningTeam. Desktop uses the validator's message-box result:
        /// Ok marks winners and adjusts scores, Cancel marks the upload cancelled, and any other
        /// result leaves NotUploaded.
        /// </summary>
        private void ValidateMatchWinningTeam()
        {
            UploadedState = MatchUploadedState.NotUploaded;

            // The first step in uploading match results is to ask the user for the winning team.  In some cases we need to tell the user that the match hasn't concluded.
            if (_messageBoxService == null) return;
            var winningMatchTeamValidator = new WinningMatchTeamValidator(this);

            if (IsMobile)
            {
                List<MatchWinnerOptionTransportModel> winnerOptions;
                // With manual selection every team option starts unselected. Otherwise the options
                // are the winning-team view models, pre-selected when the validator counts them as
                // winners.
                if (winningMatchTeamValidator.IsManualSelection)
                {
                    winnerOptions = winningMatchTeamValidator
                        .GetMessageBoxOptions()
                        .Select(x => new MatchWinnerOptionTransportModel
                        {
                            Display = x.Display,
                            TeamColor = x.TeamColor,
                            MatchTeamId = x.MatchTeamId,
                            IsSelected = false
                        })
                        .ToList();
                }
                else
                {
                    winnerOptions = winningMatchTeamValidator
                        .WinningMatchTeamViewModels
                        .Select(x => new MatchWinnerOptionTransportModel
                        {
                            Display = x.TeamName,
                            TeamColor = x.TeamColor,
                            MatchTeamId = x.ToMatchTeam().Id,
                            IsSelected = winningMatchTeamValidator.WinningTeamsContain(x)
                        })
                        .ToList();
                }

                _mobilePushService.ForceSelectMatchWinner(new MatchWinnerOptionsTransportModel
                {
                    Options = winnerOptions,
                    Caption = winningMatchTeamValidator.Caption
                });
                return;
            }

            HasDeclaredWinningTeam = true;
            
            if (winningMatchTeamValidator.CustomMessageBoxResult == CustomMessageBoxResult.Ok)
            {
                // Each team's Winner flag is updated before its scores are adjusted, because
                // AdjustScores reads Winner.
                foreach (var matchTeam in Teams)
                {
                    winningMatchTeamValidator.UpdateWinner(matchTeam);
                    AdjustScores(matchTeam);
                }

                ShowEventService?.OnWinnerChosen(Teams.Where(x => x.Winner));

                // Both winner displays are computed values, so their changes are raised here after
                // the flags change.
                OnPropertyChanged<MatchStandardPageViewModel, string>(c => c.WinningTeamDisplay);
                OnPropertyChanged<MatchStandardPageViewModel, TeamColor>(c => c.WinningTeamColor);
            }
            else if (winningMatchTeamValidator.CustomMessageBoxResult == CustomMessageBoxResult.Cancel)
            {
                UploadedState = MatchUploadedState.ResultUploadCancelled;
            }
        }

        /// <summary>
        /// Finishes a mobile match after the phone replies and does nothing unless the match has
        /// reached Stopped. With performUpload true, winners come from the score model when manual
        /// selection is not suppressed, and from the phone's selection when it is. Teams matched by
        /// neither rule keep their current Winner flag. Both branches then run the same completion
        /// steps as the desktop stop path.
        /// </summary>
        public void UploadMobileMatchResult(List<MatchWinnerOptionTransportModel> selectedWinners, bool performUpload)
        {
            if (State != MatchPlayState.Stopped) return;
            HasDeclaredWinningTeam = true;
            if (performUpload)
            {
                // True for HighestScore or when the score model allows manual win selection; this
                // decides which source marks the winners below.
                var suppressManualSelection = WinningMode == WinningMode.HighestScore || ScoreViewModel.AllowManualWinSelection;
                var calculatedWinners = ScoreViewModel.GetMatchWinners().ToList();
                foreach (var team in Teams)
                {
                    if (!suppressManualSelection && calculatedWinners.Contains(team))
                        team.Winner = true;
                    else if (suppressManualSelection && selectedWinners.Any(x => x.MatchTeamId == team.Id))
                        team.Winner = true;

                    // Runs for every team whether or not its Winner flag changed, so each player
                    // gets a base or winner score and the experience modifier.
                    AdjustScores(team);
                }

                ShowEventService?.OnWinnerChosen(Teams.Where(x => x.Winner));

                OnPropertyChanged<MatchStandardPageViewModel, string>(c => c.WinningTeamDisplay);
                OnPropertyChanged<MatchStandardPageViewModel, TeamColor>(c => c.WinningTeamColor);
                ReleaseSaveHandle();

            }
            else
            {
                // Declining the upload still completes the match locally; only the upload state
                // differs.
                UploadedState = MatchUploadedState.ResultUploadCancelled;
            }

            AssignTeamMvps();
            Parent.ActualDuration = MatchDurationDispatchTimer.ElapsedTimeSpan;
            IsMatchComplete = true;
            Parent.IsMatchComplete = true;
            OnPropertyChanged<MatchStandardPageViewModel, bool>(c => c.ShowSummary);

            // Sorting players and resetting the match flags repeat the tail of StopMatch, so the
            // mobile path ends in the same state as the desktop one.
            SortPlayers();

            IsStopping = false;
            IsMatchActive = false;
            Parent.IsMatchActive = false;
            Parent.IsMatchLoaded = false;
            Parent.ShowRules = true;
            CanLeaveMatch = true;
        }

        private void AssignCurrentApplicationWindowSize()
        {
            // With alternate windows open the smallest one sets the zoom, so the panels fit every
            // window.
            ApplicationWindowSize = AlternateWindowHelper.HasOpenAlternateWindows
                ? AlternateWindowHelper.GetSmallestAlternateWindowSize()
                : ApplicationService.GetWindowDimensions();
        }

        private void AssignTeamMvps()
        {
            foreach (var matchTeam in Teams)
                matchTeam.AssignMvp();
        }

        /// <summary>
        /// A reset sets 1; otherwise ZoomLevel moves by 0.25, the MinimumZoom value, up or down.
        /// </summary>
        private void OnZoomChanged(ZoomChangedEventArgs obj)
        {
            if (obj.Reset)
            {
                ZoomLevel = 1;
            }
            else if (obj.Increase)
            {
                ZoomLevel += MinimumZoom;
            }
            else
            {
                ZoomLevel -= MinimumZoom;
            }
        }

        private void OnBackgroundToggle(BackgroundToggleEventArgs args)
        {
            ShowBackground = !ShowBackground;
        }

        private void OnUpdateDeviceConnectionStatus(UpdateDeviceConnectionStatus update)
        {
            // Status updates for devices not in this match are ignored.
            var matchHostDevice = TeamHostDevices.FirstOrDefault(x => x.ZigbeeAddress == update.Device.ZigbeeAddress);
            if (matchHostDevice == null) return;
            matchHostDevice.UpdateFromDeviceConnectionStatus(update.Device, update.Status);
        }

        protected override void OnStateChanged(MatchPlayState value)
        {
            // Every state change reported through this override is pushed to the mobile client.
            _mobilePushService.UpdateMatchPlayState(value);
        }

        #region IMatch Implementation

        /// <summary>
        /// The public value is Started, which StartMatch sets, while IMatch.MatchStart below reads
        /// the match timer's start; which value a caller gets depends on the reference type it
        /// uses.
        /// </summary>
        public DateTime? MatchStart => Started;

        /// <summary>
        /// The timer-based members return null when their timer does not exist.
        /// </summary>
        DateTime? IMatch.CountdownStart => CountDownDurationDispatchTimer?.StartDateTime;

        TimeSpan? IMatch.CountdownRemaining => CountDownDurationDispatchTimer?.RemainingTimeSpan;

        DateTime? IMatch.MatchStart => MatchDurationDispatchTimer?.StartDateTime;

        TimeSpan? IMatch.MatchTimeRemaining => MatchDurationDispatchTimer?.RemainingTimeSpan;

        /// <summary>
        /// The team lists come straight from the group collections and are null when a group is
        /// absent.
        /// </summary>
        IEnumerable<IMatchTeam> IMatch.LeftTeams => LeftSideTeamGroup?.Teams;

        IEnumerable<IMatchTeam> IMatch.RightTeams => RightSideTeamGroup?.Teams;

        IEnumerable<IMatchTeam> IMatch.HiddenTeams => HiddenTeamGroup?.Teams;

        #endregion IMatch Implementation
    }
}
