/*
 * Runs one match on screen, either live or as a replay of recorded events, by sorting its teams
 * into left, right and hidden groups and handing scoring to a score view model chosen by the
 * winning mode. Kill and damage acceptance and the game-complete test go to that score model,
 * while the countdown and match timer ticks feed the elapsed time to the play status bar. Stopping
 * a live match sends the stop command, freezes scoring and moves the page to completed matches.
 * For ranked matches, a match stopped while running then prompts for the winners before the save
 * handle is released. In a replay, dragging the status bar time moves the stopwatch and re-runs
 * the events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows.Input;

using TalroDor.Common.Services;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Windows.ViewModels.MatchEvents;

using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Services;
using TalroDor.Common.EventArguments;
using TalroDor.Common.Helpers;

using TalroDor.Data.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    public class MatchStandardPageViewModel : MatchPageViewModel
    {
        /// <summary>
        /// Option row for the winner prompt; Selected is settable and is read back after the dialog
        /// as that team's winner flag.
        /// </summary>
        private class MessageBoxOption : IMessageBoxOption
        {
            public MessageBoxOption(string display, System.Windows.Media.Brush selectedBrush, bool selected = false)
            {
                Display = display;
                Selected = selected;
                SelectedBrush = selectedBrush;
            }

            public string Display { get; private set; }
            public bool Selected { get; set; }
            public System.Windows.Media.Brush SelectedBrush { get; set; }
        }

        /// <summary>
        /// These bounds clamp every zoom change, both from AlterZoom and from SizeToFitScreen.
        /// </summary>
        private const double MaximumZoom = 2.0;
        private const double MinimumZoom = 0.50;

        /// <summary>
        /// Resolved from the container when the field is initialised; if it comes back null,
        /// ValidateMatchWinningTeam skips the prompt and returns true.
        /// </summary>
        private readonly IMessageBoxService _messageBoxService = Container.GetObject<IMessageBoxService>();
        private readonly ILicenseProvider _licenseProvider;
        
        /// <summary>
        /// Chains to the private constructor so the groups and commands exist first, then runs
        /// Initialize, builds the status bar and only then creates the score view model.
        /// </summary>
        public MatchStandardPageViewModel(MatchSetupPageViewModel matchSetupPage)
            :this(Container.GetObject<IEventHub>(), Container.GetObject<ILicenseProvider>())
        {
            Initialize(matchSetupPage, true);

            InitializeStatusBar();
            CreateMatchScoreViewModel();

            CanPrint = this.GetCanPrint();
        }

        /// <summary>
        /// Same order as the setup-page constructor, but the match state comes from an existing
        /// match.
        /// </summary>
        public MatchStandardPageViewModel(IMatch match)
            : this(Container.GetObject<IEventHub>(), Container.GetObject<ILicenseProvider>())
        {
            Initialize(match);

            InitializeStatusBar();
            CreateMatchScoreViewModel();

            CanPrint = this.GetCanPrint();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchStandardPageViewModel" /> class.
        /// </summary>
        private MatchStandardPageViewModel(IEventHub eventHub, ILicenseProvider licenseProvider)
            : base("BasicFeature")
        {
            
            // The groups are created before a public constructor body calls
            // CreateMatchScoreViewModel, which passes these instances to most score models.
            LeftSideTeamGroup = new MatchTeamGroupViewModel();
            RightSideTeamGroup = new MatchTeamGroupViewModel();
            HiddenTeamGroup = new MatchTeamGroupViewModel();
            // The command parameter is parsed from its string form as a double, so "0.1" zooms in
            // and "-0.1" zooms out; a non-numeric parameter throws FormatException. The command
            // can run only while ZoomEnabled is true.
            AlterZoomCommand = new RelayCommand(p => AlterZoom(double.Parse(p.ToString())), p => ZoomEnabled);
            // The parameter is cast to a host device; a null parameter closes the command panels
            // of all devices.
            ShowCommandsCommand = new RelayCommand(p => ShowCommands((MatchHostDeviceViewModel)p));

            ZoomEnabled = true;
            // Starting zoom only; SizeToFitScreen replaces it when the page loads.
            ZoomLevel = 1;

            DisplayVerticalToggle = true;
            _licenseProvider = licenseProvider;
        }

        public MatchTeamGroupViewModel HiddenTeamGroup
        {
            get { return GetValue(() => HiddenTeamGroup); }
            set { SetValue(() => HiddenTeamGroup, value); }
        }

        /// <summary>
        /// Counts only the two visible sides; devices in the hidden group are left out, which
        /// matters for the ticket total.
        /// </summary>
        public int LeftSideAndRightSideHostDeviceCount
        {
            get { return this.LeftSideTeamGroup.AllHostDevices.Count() + this.RightSideTeamGroup.AllHostDevices.Count(); }
        }

        public MatchTeamGroupViewModel LeftSideTeamGroup
        {
            get { return GetValue(() => LeftSideTeamGroup); }
            set { SetValue(() => LeftSideTeamGroup, value); }
        }

        public MatchTeamGroupViewModel RightSideTeamGroup
        {
            get { return GetValue(() => RightSideTeamGroup); }
            set { SetValue(() => RightSideTeamGroup, value); }
        }

        public MatchScoreViewModel ScoreViewModel
        {
            get { return GetValue(() => ScoreViewModel); }
            set { SetValue(() => ScoreViewModel, value); }
        }

        public ICommand ShowCommandsCommand
        {
            get { return GetValue(() => ShowCommandsCommand); }
            set { SetValue(() => ShowCommandsCommand, value); }
        }

        /// <summary>
        /// Yields null when StatusBarViewModel is unset or of another type, so callers that can run
        /// before InitializeStatusBar check for null.
        /// </summary>
        internal PlayMatchStatusBarViewModel PlayMatchStatusBarViewModel
        {
            get { return this.StatusBarViewModel as PlayMatchStatusBarViewModel; }
        }

        /// <summary>
        /// With displayOnStatus set, the full message is also pushed to the status bar's event
        /// list, after the base has logged it.
        /// </summary>
        public override void AddLog(LogItemViewModel loggedMessage, bool displayOnStatus)
        {
            base.AddLog(loggedMessage, displayOnStatus);

            // if on play, then we also want to log important messages to the status bar
            if (displayOnStatus)
            {
                // more detail
                this.PlayMatchStatusBarViewModel.AddEvent(loggedMessage.FullMessage);
            }
        }

        /// <summary>
        /// Picks the scoring rules from WinningMode; a mode with no case throws
        /// ArgumentOutOfRangeException, so a new mode needs a case here. Manual and TeamDeathmatch
        /// share the kills model, and the flag passed is true only for TeamDeathmatch.
        /// </summary>
        public void CreateMatchScoreViewModel()
        {
            switch (this.WinningMode)
            {
                case WinningMode.Manual:
                case WinningMode.TeamDeathmatch:
                    ScoreViewModel = new MatchScoreKillsViewModel(this.GameModeType, this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup, (WinningMode == WinningMode.TeamDeathmatch));
                    break;

                case WinningMode.HellsBells:
                    ScoreViewModel = new MatchScoreHellsBellsViewModel(this.GameModeType, this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup);
                    break;

                case WinningMode.DominationBox:
                    ScoreViewModel = new MatchScoreDominationViewModel(this);
                    break;

                case WinningMode.Tickets:
                    // Starting tickets are both sides' device count times the per-player amount:
                    // DamageUtility.TicketsPerPlayer for TacticalDM, otherwise 2. Example: 6
                    // devices outside TacticalDM gives 12 tickets.
                    ScoreViewModel = new MatchScoreTicketsViewModel(this.GameModeType, this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup, (this.LeftSideAndRightSideHostDeviceCount)*(this.GameModeType == GameModeType.TacticalDM ? DamageUtility.TicketsPerPlayer  : 2));
                    break;

                case WinningMode.LastTeamStanding:
                    ScoreViewModel = new MatchScoreLastTeamStandingViewModel(this.GameModeType, this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup);
                    break;
                
				case WinningMode.LastManStanding:
                    ScoreViewModel = new MatchScoreLastManStandingViewModel(this.GameModeType, this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup);
                    break;
                
                case WinningMode.Juggernaut:
                    ScoreViewModel = new MatchScoreJuggernautViewModel(this.GameModeType, this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup);
                    break;
                
                case WinningMode.JudgeDredd:
                    ScoreViewModel = new MatchScoreJudgeDreddViewModel(this.GameModeType, this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup, this.HiddenTeamGroup);
                    break;

                case WinningMode.BlackhawkDown:
                    ScoreViewModel = new MatchScoreBlackHawkDownViewModel(this.GameModeType, this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup);
                    break;

                case WinningMode.Borg:
                    ScoreViewModel = new MatchScoreBorgViewModel(this);
                    break;

                case WinningMode.Alamo:
                    ScoreViewModel = new MatchScoreAlamoViewModel(this.GameModeType, this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup);
                    break;

				case WinningMode.Sniper:
					ScoreViewModel = new MatchScoreSniperViewModel(this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup);
					break;

                case WinningMode.WhackAMole:
                    ScoreViewModel = new MatchScoreWhackAMoleViewModel(this.MatchTimer, this);
                    break;

                case WinningMode.ReconRun:
                    ScoreViewModel = new MatchScoreReconRunViewModel(this);
                    break;

                case WinningMode.BigBoss:
                    ScoreViewModel = new MatchScoreBigBossViewModel(this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup);
                    break;

                case WinningMode.Infected:
                    ScoreViewModel = new MatchScoreInfectedViewModel(this);
                    break;

                case WinningMode.JailBreak:
                    this.ScoreViewModel = new MatchScoreJailBreakViewModel(this, this.MatchTimer);
                    break;

                case WinningMode.Terminator:
                    this.ScoreViewModel = new MatchScoreTerminatorViewModel(this.GameModeType, this.MatchType, this.LeftSideTeamGroup, this.RightSideTeamGroup);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("WinningMode");
            }

            // Runs for whichever model was chosen, so every mode is initialised with the live
            // flag.
            ScoreViewModel.Init(IsLiveMatch);
        }

        /// <summary>
        /// Turns the most recent shot event into a kill event; nothing happens when no shot has
        /// been recorded.
        /// </summary>
        public void ExecuteKilledWithLastShot()
        {
            var lastShot = this.LastMatchEventShot();

            if (lastShot != null)
            {
                ExecuteMatchEvent(new MatchEventKilled(this, lastShot), true);
            }   
        }

        /// <summary>
        /// Takes the last shot in the order of MatchEvents, or null if there is none.
        /// </summary>
        public MatchEventShot LastMatchEventShot()
        {
            var lastShot = this.MatchEvents
                            .OfType<MatchEventShot>()
                            .LastOrDefault();

            return lastShot;
        }

        public override void PageLoaded()
        {
            base.PageLoaded();
            // Sizing runs after the base load so the window and the team devices are available.
            SizeToFitScreen();
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();

            // A null device closes every device's command panel, so none stays open after the page
            // leaves.
            ShowCommands(null);
        }

        public override void RemoveLog(LogItemViewModel loggedMessage)
        {
            base.RemoveLog(loggedMessage);

            // Clears all status bar events, not only the one removed.
            this.PlayMatchStatusBarViewModel.ClearEvents();
        }

        /// <summary>
        /// A visible team of the Team display type goes to the side with fewer devices, and ties go
        /// left. Example: left 3, right 2, so the team goes right. Any other team goes to the
        /// hidden group. The counts are of devices already in the groups, so the size of the new
        /// team is not weighed.
        /// </summary>
        internal override void AddTeam(MatchTeamViewModel team)
        {
            base.AddTeam(team);
            if (team.DisplayType == GameModeTeamDisplayType.Team && team.IsVisible)
            {
                int leftSide = this.LeftSideTeamGroup.AllHostDevices.Count();
                int rightSide = this.RightSideTeamGroup.AllHostDevices.Count();

                if (leftSide <= rightSide)
                {
                    LeftSideTeamGroup.Teams.Add(team);
                }
                else
                {
                    RightSideTeamGroup.Teams.Add(team);
                }
            }
            else
            {
                HiddenTeamGroup.Teams.Add(team);
            } 
        }

        /// <summary>
        /// A match can start only from WaitingOnStart, the state StopMatch returns to.
        /// </summary>
        protected override bool CanStartMatch()
        {
            return this.State == MatchPlayState.WaitingOnStart;
        }

        /// <summary>
        /// Returns early while stopping or stopped, so the score model cannot trigger StopMatch a
        /// second time.
        /// </summary>
        protected override void CheckForGameComplete()
        {
            if (IsStopping || (this.State == MatchPlayState.Stopped))
            {
                return;
            }

            if (ScoreViewModel.IsGameComplete())
            {
                this.StopMatch();
            }
        }

        protected override void CountdownTimerOnTick()
        {
            // The countdown's elapsed time is shown before the base tick runs.
            this.PlayMatchStatusBarViewModel.CurrentTime = CountdownStopwatch.Elapsed;
            base.CountdownTimerOnTick();
        }

        /// <summary>
        /// Locks on the instance and checks Disposed so a second call does nothing. Child view
        /// models are disposed only when disposing is true, and the base is always called for a
        /// first dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (this.Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    if (this.PlayMatchStatusBarViewModel != null)
                    {
                        this.PlayMatchStatusBarViewModel.Dispose();
                    }

                    if (this.LeftSideTeamGroup != null)
                    {
                        this.LeftSideTeamGroup.Dispose();
                    }

                    if (this.RightSideTeamGroup != null)
                    {
                        this.RightSideTeamGroup.Dispose();
                    }

                    if (this.HiddenTeamGroup != null)
                    {
                        this.HiddenTeamGroup.Dispose();
                    }
                }

                base.Dispose(disposing);
            }
        }

        protected override void MatchTimerOnTick()
        {
            // The match stopwatch's elapsed time is shown before the base tick runs.
            this.PlayMatchStatusBarViewModel.CurrentTime = MatchStopwatch.Elapsed;
            base.MatchTimerOnTick();
        }

        protected override void OnStateChanged(MatchPlayState value)
        {
            base.OnStateChanged(value);
            // Drag depends on State, so it is refreshed on every state change.
            this.UpdateStatusBarDragEnable();
        }

        protected override void ResetStartingValues()
        {
            // Status bar events and the score model are cleared before the base resets its own
            // values.
            this.PlayMatchStatusBarViewModel.ClearEvents();
            ScoreViewModel.Reset();
            base.ResetStartingValues();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override async void StartMatch()
        {
            if (!IsLiveMatch)
            {
                this.ResetStartingValues();
                this.MatchEvents.ToList().ForEach(x => x.Executed = false);
            }
            else
            {
                this.Started = DateTime.Now;
            }

            this.StartTimer();

            if (this.MatchType == MatchType.Ranked || this.MatchType == MatchType.Tactical)
            {
                this.ExperienceMultipler = await this.WebApiService.GetExperienceModifier();
            }
        }

        protected override void StartMatchCountdownTimer()
        {
            // During the countdown the bar runs from zero up to the countdown length.
            this.PlayMatchStatusBarViewModel.EndTime = this.Countdown;
            this.PlayMatchStatusBarViewModel.CurrentTime = TimeSpan.Zero;

            base.StartMatchCountdownTimer();

            ScoreViewModel.StartCountdown();
        }

        protected override void StartMatchTimer()
        {
            // During play the bar runs from zero up to the match duration.
            this.PlayMatchStatusBarViewModel.EndTime = Duration;
            this.PlayMatchStatusBarViewModel.CurrentTime = TimeSpan.Zero;

            base.StartMatchTimer();

            ScoreViewModel.StartMatch();
        }

        protected override void StopMatch()
        {
            // IsStopping guards against re-entry, including calls that come back through
            // CheckForGameComplete.
            if (this.IsStopping)
            {
                return;
            }

            this.IsStopping = true;

            this.StopTimers();

            if (IsLiveMatch)
            {
                // Cleared first, so later checks of IsLiveMatch in this call see a finished match;
                // ShowCommands(null) below then opens no panel.
                IsLiveMatch = false;
                ZigbeeStopMatchCommand.SendRepeated();

                ScoreViewModel.Stop();
                this.PageCategory = DisplayResources.CompletedMatches;
                // Recomputed after PageCategory changes, because GetCanPrint tests that category.
                CanPrint = GetCanPrint();
                Countdown = TimeSpan.Zero;

                ShowCommands(null);
                HighlightMostValuablePlayers();
                this.ChangeEventSubscription(false);

                if (State == MatchPlayState.Running)
                {
                    // Blocks the calling thread for one second before the winner prompt is shown
                    // on the UI thread.
                    Thread.Sleep(1000);
                    UiThread.Invoke(() =>
                    {
                        if (this.ValidateMatchWinningTeam())
                        {
                            // The save handle is released only when validation returns true;
                            // cancelling the prompt keeps it.
                            this.ReleaseSaveHandle();
                        }
                    });

                }
            }

            // Replays and live matches both end here, returning to WaitingOnStart so CanStartMatch
            // allows a restart.
            RelayCommand.FireCanExecuteChanged();
            State = MatchPlayState.WaitingOnStart;
            IsStopping = false;
        }


        /// <summary>
        /// Every accept check goes to the score model, so each winning mode sets its own rules for
        /// kills and hits.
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
        /// Winners get the winning-team multiplier and other teams the base score, then each device
        /// gets the experience multiplier. The device list is copied before the loop.
        /// </summary>
        private void AdjustScores(MatchTeamViewModel team)
        {
            foreach (var hostDevice in team.MatchHostDevices.ToList())
            {
                if (team.Winner)
                {
                    hostDevice.ApplyWinningTeamMultiplier();
                }
                else
                {
                    hostDevice.ApplyBaseScore();
                }

                hostDevice.ExperienceModifier(this.ExperienceMultipler);
            }
        }

        /// <summary>
        /// The sum is clamped to [0.5, 2.0]. Example: 1.95 + 0.1 = 2.05 becomes 2.0, and 0.55 - 0.1
        /// = 0.45 becomes 0.5.
        /// </summary>
        private void AlterZoom(double alterAmount)
        {
            ZoomLevel = Math.Max(MinimumZoom, Math.Min(ZoomLevel + alterAmount, MaximumZoom));
        }

        private void InitializeStatusBar()
        {
            // shows as long as we have either duration or countdown
            StatusBarViewModel = new PlayMatchStatusBarViewModel(Name, (Countdown > TimeSpan.Zero) ? Countdown : Duration);
            this.PlayMatchStatusBarViewModel.DragOccurred += this.TimeBarDragOccurred;
        }

        private bool IsPrintCompletedMatchFeatureEnabled()
        {
            // Printing completed matches needs this licensed feature as well as the completed page
            // category.
            var enabled = this._licenseProvider.IsFeatureEnabled("PrintCompletedMatch");
            return enabled;
        }

        protected override void OnLoginSuccessfulLicenseUpdated(LoginSuccessfulLicenseUpdated args)
        {
            base.OnLoginSuccessfulLicenseUpdated(args);
            // A license change can turn the feature on or off, so CanPrint is worked out again.
            this.CanPrint = this.GetCanPrint();
        }

        private bool GetCanPrint()
        {
            var result = (this.PageCategory == DisplayResources.CompletedMatches) && this.IsPrintCompletedMatchFeatureEnabled();
            return result;
        }

        /// <summary>
        /// Clicking a device whose panel is closed, or any click when not live, closes every panel
        /// and then opens the clicked one only when live. Clicking an open panel during a live
        /// match closes it. Example: A is open and B is clicked, so A closes and B opens; clicking
        /// B again closes it.
        /// </summary>
        private void ShowCommands(MatchHostDeviceViewModel hostDevice)
        {
            if (hostDevice == null || !hostDevice.ShowCommands || !IsLiveMatch)
            {
                foreach (var device in this.TeamHostDevices)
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

        /// <summary>
        /// The area left is the window height minus 100 and 50 per team, and the width minus 430.
        /// The loop counts how many 428 by 170 tiles fit at the current zoom. If that is fewer than
        /// the players, it adds one column and sets the zoom so that many columns fit, rounded to
        /// two places, minus 0.01. Example: width 1290, height 700, 20 players: at zoom 1 that is 3
        /// columns by 4 rows, which is 12, so 4 columns give 0.75 - 0.01 = 0.74. Then 4 by 5 is 20,
        /// which fits.
        /// </summary>
        private void SizeToFitScreen()
        {
            System.Windows.Size windowSize = ApplicationService.GetWindowDimensions();


            // An empty window size means no dimensions are known, so the zoom is left as it is.
            if (windowSize.IsEmpty)
            {
                return;
            }

            double numberTeams = Teams.Count;
            const double VerticalPadding = 100;
            const double HorizontalPadding = 410;

            double height = windowSize.Height - VerticalPadding - (numberTeams * 50);
            double width = windowSize.Width - HorizontalPadding - 20;
            const int HostHeight = 170;
            const int HostWidth = 428;

            try
            {
                double zoomAmount = 1.0;
                int players = TeamHostDevices.Count();
                int totalDevicesThatFit;

                do
                {
                    var horizontalDevicesThatFit = (int)(width / (zoomAmount * HostWidth));
                    var verticalDevicesThatFit = (int)(height / (zoomAmount * HostHeight));
                    totalDevicesThatFit = horizontalDevicesThatFit * verticalDevicesThatFit;

                    // If not all players will fit, uncrease player per row by 1,
                    // set zoom level to fit recalculated row
                    if (players > totalDevicesThatFit)
                    {
                        horizontalDevicesThatFit++;
                        zoomAmount = Math.Round((width / (horizontalDevicesThatFit * HostWidth)), 2, MidpointRounding.AwayFromZero) - .01;
                    }
                }
                while (players > totalDevicesThatFit);

                // 2-.5 are max and min range of the zoom levels for tiles
                ZoomLevel = Math.Max(MinimumZoom, Math.Min(zoomAmount, MaximumZoom));
            }
            catch (Exception)
            {
                // If any exceptions occur during the sizing just skip sizing
            }
        }

        /// <summary>
        /// Ignored during a live match. In a replay the stopwatch jumps to the dragged time and the
        /// replay events are run again for that point.
        /// </summary>
        private void TimeBarDragOccurred(TimeSpan timeSpan)
        {
            if (IsLiveMatch)
            {
                return;
            }

            MatchStopwatch.Set(timeSpan);
            ExecuteReplayEvents();
        }

        private void UpdateStatusBarDragEnable()
        {
            // this can come in later but doesn't exist first time through
            if (this.PlayMatchStatusBarViewModel != null)
            {
                // Dragging is allowed only while a replay is running.
                this.PlayMatchStatusBarViewModel.DragEnabled = (State == MatchPlayState.Running) && !IsLiveMatch;
            }
        }

        /// <summary>
        /// Returns true without a prompt for unranked matches or when the message box service is
        /// missing. In the manual case every team is offered, pre-selected if the score model
        /// already counts it a winner. Otherwise the message names the single winner or shows a
        /// tie.
        /// </summary>
        private bool ValidateMatchWinningTeam()
        {
            if (!IsRanked)
            {
                return true;
            }

            if (_messageBoxService != null)
            {
                // check if manual win selection case
                var isManualWinSelectionCase = (this.WinningMode == WinningMode.Manual) || this.ScoreViewModel.AllowManualWinSelection;
                List<MessageBoxOption> options = new List<MessageBoxOption>();

                List<MatchTeamViewModel> winningTeams = this.ScoreViewModel.GetMatchWinners().ToList();

                string message;

                if (isManualWinSelectionCase)
                {
                    message = DisplayResources.WhichTeamsWon;
                    options.AddRange(this.Teams.Select(t => new MessageBoxOption(t.Name, t.ColorBrush, winningTeams.Contains(t))).ToList());
                }
                else
                {
                    // Any count other than one, zero included, shows the tie message.
                    message = winningTeams.Count() == 1 ? string.Format(DisplayResources.WinningTeam, winningTeams.First().Name) : string.Format(DisplayResources.Tie);
                }

                // now that we have the list to update. we can prompt the user
                var messageBoxResult = _messageBoxService.ShowOptioned(message, options, CustomMessageBoxButtons.OkCancel);

                // A Yes result applies the winners and returns true, Cancel returns false, and any
                // other result returns true with nothing changed.
                if (messageBoxResult == CustomMessageBoxResult.Yes)
                {
                    if (isManualWinSelectionCase)
                    {
                        foreach (var option in options)
                        {
                            // Options are matched to teams by name, so the first team with that
                            // name is updated, and a name with no team throws.
                            var team = this.Teams.First(t => t.Name == option.Display);
                            team.Winner = option.Selected;

                            this.AdjustScores(team);
                        }
                    }
                    else
                    {
                        foreach (var team in this.Teams)
                        {
                            // In the automatic case teams are matched by Id against the score
                            // model's winners.
                            team.Winner = winningTeams.Any(t => t.Id == team.Id);

                            // Update the team winner scores
                            this.AdjustScores(team);
                        }
                    }
                }
                else if (messageBoxResult == CustomMessageBoxResult.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the match state by resetting the values and then running every event in list
        /// order from the start.
        /// </summary>
        public void ResetAndExecuteEvents()
        {
            ResetStartingValues();
            MatchEvents.ForEach(x => x.Executed = false);
            MatchEvents.ForEach(x => x.Execute());
        }
    }
}
