/*
 * Holds the state that one match page shares between its timers, its events and its save: the
 * teams with their host devices, a log, notifications and an ordered event list. A live match is
 * set up from a setup page and records events as ExecuteMatchEvent runs them while the state is
 * Running. It also queues a worker that saves the match once ReleaseSaveHandle is called. A replay
 * is set up from a stored match, keeps its events in stored order and, on every match timer tick,
 * executes or undoes them to follow the stopwatch. Derived pages supply start, stop, the start
 * check and the game-complete test.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Windows.ViewModels.MatchEvents;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Services;

using TalroDor.Data.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Base of the match pages (standard and high volume): the teams and their host devices, the
    /// countdown and match timers, the recorded match events and the save after the match. A page
    /// made from a setup page is live; one made from a stored match is a replay.
    /// </summary>
    public abstract class MatchPageViewModel : AuthenticatedPageViewModel<MatchPageViewModel>, IMatch
    {
        /// <summary>
        /// Both timers tick once a second, so the countdown end, the match end and the replay
        /// position are checked only once per second.
        /// </summary>
        private const int OneSecond = 1000;

        /// <summary>
        /// Starts unset; the save worker queued by ChangeEventSubscription blocks on it until
        /// ReleaseSaveHandle sets it.
        /// </summary>
        private readonly ManualResetEvent _saveHandle = new ManualResetEvent(false);

        protected MatchPageViewModel(string featureComponentId)
            : base(DisplayResources.Matches, DisplayResources.Matches, featureComponentId)
        {
            ApplicationService = Container.GetObject<IApplicationService>();

            Teams = new ObservableCollection<MatchTeamViewModel>();
            Notifications = new ObservableCollection<INotificationMessage>();
            MatchEvents = new List<MatchEventBase>();
            MatchLog = new LogViewModel();
            // Every page starts with a new id and the current time; Initialize(IMatch) overwrites
            // both with the stored match's values.
            MatchId = Guid.NewGuid();
            Created = DateTime.Now;

            MatchStopwatch = new SettableStopwatch();
            CountdownStopwatch = new SettableStopwatch();
            // DispatcherTimer raises Tick on the dispatcher thread that created it, so both tick
            // handlers run on that thread.
            MatchTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(OneSecond) };
            MatchTimer.Tick += (sender, args) => MatchTimerOnTick();
            CountdownTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(OneSecond) };
            CountdownTimer.Tick += (sender, args) => CountdownTimerOnTick();

            // The play and stop commands depend on State; OnStateChanged calls
            // FireCanExecuteChanged so that bound buttons re-check them after every state change.
            PlayCommand = new RelayCommand(p => StartMatch(), p => CanStartMatch());
            // Stop is offered only on a live match whose state is anything other than
            // WaitingOnStart.
            StopCommand = new RelayCommand(p => StopMatch(), p => IsLiveMatch && State != MatchPlayState.WaitingOnStart);
            WeaponCheckToggleCommand = new RelayCommand(p => WeaponCheckSet(!WeaponCheckOn), p => IsLiveMatch);
        }

        protected IApplicationService ApplicationService { get; set; }

        protected decimal ExperienceMultipler { get; set; }

        protected DispatcherTimer MatchTimer { get; private set; }
        protected DispatcherTimer CountdownTimer { get; private set; }
        protected SettableStopwatch MatchStopwatch { get; private set; }
        protected SettableStopwatch CountdownStopwatch { get; private set; }

        /// <summary>
        /// In execution order for a live match and in stored order for a replay; ExecuteMatchEvent
        /// locks this list while adding to it, but the replay code reads it without that lock.
        /// </summary>
        public List<MatchEventBase> MatchEvents { get; private set; }

        public ObservableCollection<MatchTeamViewModel> Teams
        {
            get { return GetValue(c => c.Teams); }
            private set { SetValue(c => c.Teams, value); }
        }

        /// <summary>
        /// Recomputed on every read by flattening the teams, so it includes teams added later;
        /// DominationBoxes builds a new filtered array from it on each read.
        /// </summary>
        public IEnumerable<MatchHostDeviceViewModel> TeamHostDevices => Teams.SelectMany(x => x.MatchHostDevices);

        public MatchHostDeviceViewModel[] DominationBoxes => TeamHostDevices.Where(x => x.DeviceType == DeviceType.DominationBox).ToArray();

        public ObservableCollection<INotificationMessage> Notifications
        {
            get { return GetValue(c => c.Notifications); }
            private set { SetValue(c => c.Notifications, value); }
        }

        public LogViewModel MatchLog
        {
            get { return GetValue(c => c.MatchLog); }
            private set { SetValue(c => c.MatchLog, value); }
        }

        public Guid MatchId { get; private set; }
        public DateTime Created { get; private set; }
        public short MatchSessionId { get; private set; }
        public Guid? FacilitySessionId { get; private set; }
        public InfraredBankType InfraredBankType { get; private set; }

        public DateTime? Started
        {
            get { return GetValue(c => c.Started); }
            set { SetValue(c => c.Started, value); }
        }

        public string Name
        {
            get { return GetValue(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }

        public override string PageName => Name;

        public MatchType MatchType { get; private set; }
        public GameModeType GameModeType { get; private set; }
        public WinningMode WinningMode { get; private set; }
        public bool FriendlyFire { get; private set; }
        public bool IsRanked { get; private set; }
        public bool DisplayFakeHeartRate { get; private set; }

        public TimeSpan Duration
        {
            get { return GetValue(c => c.Duration); }
            // Setting Duration also raises a change notice for TimeRemaining, which is computed
            // from it.
            set { SetValue(c => c.Duration, value, c => c.TimeRemaining); }
        }

        public TimeSpan Countdown
        {
            get { return GetValue(c => c.Countdown); }
            set { SetValue(c => c.Countdown, value); }
        }

        /// <summary>
        /// What is left of the match time; never below zero.
        /// </summary>
        public TimeSpan TimeRemaining => Duration > MatchStopwatch.Elapsed ? Duration - MatchStopwatch.Elapsed : TimeSpan.Zero;

        public MatchPlayState State
        {
            get { return GetValue(c => c.State); }
            set
            {
                SetValue(c => c.State, value);
                // OnStateChanged runs after the value is stored, so overrides see the new State.
                OnStateChanged(value);
            }
        }

        public bool IsLiveMatch
        {
            get { return GetValue(c => c.IsLiveMatch); }
            set { SetValue(c => c.IsLiveMatch, value); }
        }

        public bool IsStopping
        {
            get { return GetValue(c => c.IsStopping); }
            set { SetValue(c => c.IsStopping, value); }
        }

        public bool WeaponCheckOn
        {
            get { return GetValue(c => c.WeaponCheckOn); }
            set { SetValue(c => c.WeaponCheckOn, value); }
        }

        public ICommand WeaponCheckToggleCommand
        {
            get { return GetValue(c => c.WeaponCheckToggleCommand); }
            set { SetValue(c => c.WeaponCheckToggleCommand, value); }
        }

        Guid IMatch.Id => MatchId;
        /// <summary>
        /// IMatch reports the planned length and the stopwatch's elapsed time in whole
        /// milliseconds; the cast drops any fraction.
        /// </summary>
        long IMatch.Duration => (long)Duration.TotalMilliseconds;
        long IMatch.ActualDuration => (long)MatchStopwatch.Elapsed.TotalMilliseconds;
        /// <summary>
        /// Through IMatch, a page always reports that it is not uploaded and has no facility
        /// session date.
        /// </summary>
        bool IMatch.Uploaded => false;
        IEnumerable<IMatchTeam> IMatch.MatchTeams => Teams;
        IEnumerable<TalroDor.Common.Interfaces.IMatchEvent> IMatch.MatchEvents => MatchEvents;
        DateTime? IMatch.FacilitySessionDateTime => null;

        /// <summary>
        /// Each read builds a new stop command for this match's session id.
        /// </summary>
        protected ZigbeeCommand ZigbeeStopMatchCommand => new ServerStopGame(MatchSessionId);

        protected abstract void StartMatch();
        protected abstract bool CanStartMatch();
        protected abstract void CheckForGameComplete();
        protected abstract void StopMatch();

        protected virtual void OnStateChanged(MatchPlayState value)
        {
            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// A live match from its setup page: the game mode's settings, and its teams when asked.
        /// </summary>
        protected void Initialize(MatchSetupPageViewModel matchSetupPage, bool includeTeams)
        {
            var gameMode = matchSetupPage.SelectedGameMode;

            Name = gameMode.Name;
            IsRanked = matchSetupPage.IsRanked;
            // Ranked comes from the setup page's flag; every other match is Custom.
            MatchType = IsRanked ? MatchType.Ranked : MatchType.Custom;
            GameModeType = gameMode.Type;
            WinningMode = gameMode.WinningMode;
            FriendlyFire = gameMode.FriendlyFire;
            // MatchDuration is read as minutes and MatchCountDown as seconds, so values of 10 and
            // 5 give 00:10:00 and 00:00:05.
            Duration = TimeSpan.FromMinutes(gameMode.MatchDuration);
            Countdown = TimeSpan.FromSeconds(gameMode.MatchCountDown);
            MatchSessionId = matchSetupPage.MatchSessionId;
            InfraredBankType = matchSetupPage.InfraredBankType;
            IsLiveMatch = true;

            if (includeTeams)
            {
                // Teams without host devices are dropped, and each remaining team is given the
                // count of kept teams: four teams with one empty give three teams, each told 3.
                var teams = gameMode.Teams.Where(x => x.TeamHostDevices.Any()).ToList();
                foreach (var team in teams)
                {
                    AddTeam(new MatchTeamViewModel(team, teams.Count, CurrentView, DisplayFakeHeartRate));
                }
            }

            // Setting State refreshes the command states; ChangeEventSubscription(true) then
            // queues the save worker, which waits for ReleaseSaveHandle.
            State = MatchPlayState.WaitingOnStart;
            ChangeEventSubscription(true);
        }

        /// <summary>
        /// A stored match, shown as a replay of its events.
        /// </summary>
        protected void Initialize(IMatch match)
        {
            MatchId = match.Id;
            Name = match.Name;
            Created = match.Created;
            Started = match.Started;
            MatchType = match.MatchType;
            GameModeType = match.GameModeType;
            WinningMode = match.WinningMode;
            FriendlyFire = match.FriendlyFire;
            FacilitySessionId = match.FacilitySessionId;
            // A stored match replays over the time it actually ran and falls back to the planned
            // duration when that is zero or less; an ActualDuration of 0 with a Duration of 600000
            // gives ten minutes.
            Duration = TimeSpan.FromMilliseconds(match.ActualDuration > 0 ? match.ActualDuration : match.Duration);
            // A replay is filed under completed matches at once and is not live, so the commands
            // gated on IsLiveMatch stay disabled.
            PageCategory = DisplayResources.CompletedMatches;
            IsLiveMatch = false;

            var teams = match.MatchTeams.ToList();
            foreach (var team in teams)
            {
                AddTeam(new MatchTeamViewModel(team, teams.Count, CurrentView, DisplayFakeHeartRate));
            }

            // Only stored events that are MatchEventBase instances are kept; each one is bound to
            // this page so that its host device is found among the teams added just above.
            foreach (var matchEvent in match.MatchEvents.OfType<MatchEventBase>())
            {
                matchEvent.SetMatchViewModel(this);
                MatchEvents.Add(matchEvent);
            }

            // Unlike the live setup, no save worker is queued here.
            State = MatchPlayState.WaitingOnStart;
        }

        internal virtual void AddTeam(MatchTeamViewModel team)
        {
            Teams.Add(team);
        }

        /// <summary>
        /// Runs an event; a live match records it. A forced event runs even when the match is not
        /// running.
        /// </summary>
        internal void ExecuteMatchEvent(MatchEventBase matchEvent, bool forceMatchEvent = false)
        {
            // Null events are ignored; unless forced, an event is dropped whenever the state is
            // anything but Running.
            if (matchEvent == null || (!forceMatchEvent && State != MatchPlayState.Running))
            {
                return;
            }

            // Only a live match adds to the list, since a replay's events are already in it;
            // events that set ShouldRecordEvent to false, such as the tactical status reports, run
            // without being stored.
            if (IsLiveMatch && matchEvent.ShouldRecordEvent)
            {
                lock (MatchEvents)
                {
                    MatchEvents.Add(matchEvent);
                }
            }

            // The event runs after it has been recorded, and every run, recorded or not, is
            // followed by the derived page's game-complete check.
            matchEvent.Execute();
            CheckForGameComplete();
        }

        /// <summary>
        /// Brings a replay to the stopwatch's time: events up to it run, later ones are undone.
        /// </summary>
        protected void ExecuteReplayEvents()
        {
            // At 42.5 s elapsed, events stamped 43 s or later are undone newest first, then events
            // at 42 s or earlier run in list order; Execute and Unexecute skip events already in
            // the wanted state, so each tick changes only the events that cross the current time.
            var seconds = MatchStopwatch.Elapsed.TotalSeconds;

            foreach (var matchEvent in MatchEvents.Where(x => x.SecondsFromStart > seconds).Reverse())
            {
                matchEvent.Unexecute();
            }

            foreach (var matchEvent in MatchEvents.Where(x => x.SecondsFromStart <= seconds))
            {
                matchEvent.Execute();
            }
        }

        protected void HighlightMostValuablePlayers()
        {
            // Max would throw on an empty list, which is why an empty list returns early.
            var devices = TeamHostDevices.ToList();
            if (!devices.Any())
            {
                return;
            }

            // Every device that ties the top score is marked and all others are cleared, so scores
            // of 5, 8 and 8 mark two players.
            var topScore = devices.Max(x => x.Score);
            devices.ForEach(x => x.IsMostValuablePlayer = x.Score == topScore);
        }

        protected virtual void ReloadMatchHostDevice(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            matchHostDeviceViewModel.ReloadMatchAndStart(new MatchPageViewModelContext(this, matchHostDeviceViewModel));
        }

        protected virtual void WeaponCheckSet(bool weaponCheckOn)
        {
            WeaponCheckOn = weaponCheckOn;
        }

        /// <summary>
        /// Hooks that derived pages can override to reject reports; here every hit and kill is
        /// accepted.
        /// </summary>
        protected virtual bool AcceptClientHitDamaged(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice) => true;

        protected virtual bool AcceptClientKilled(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice) => true;

        protected virtual bool AcceptServerKilled(MatchHostDeviceViewModel device) => true;

        public void AddNotification(INotificationMessage message)
        {
            // Notification changes go through UiThread.Invoke, while the log changes below touch
            // MatchLog directly.
            UiThread.Invoke(() => Notifications.Add(message));
        }

        public void RemoveNotification(INotificationMessage message)
        {
            UiThread.Invoke(() => Notifications.Remove(message));
        }

        /// <summary>
        /// displayOnStatus is ignored here; an override can use it.
        /// </summary>
        public virtual void AddLog(LogItemViewModel loggedMessage, bool displayOnStatus)
        {
            MatchLog.AddLog(loggedMessage);
        }

        public virtual void RemoveLog(LogItemViewModel loggedMessage)
        {
            MatchLog.RemoveLog(loggedMessage);
        }

        #region Timers ################################################################

        /// <summary>
        /// Starts the countdown when there is one, else the match itself.
        /// </summary>
        protected void StartTimer()
        {
            // A zero or negative countdown skips the Countdown state and starts the match at once.
            if (Countdown > TimeSpan.Zero)
            {
                State = MatchPlayState.Countdown;
                StartMatchCountdownTimer();
            }
            else
            {
                State = MatchPlayState.Running;
                StartMatchTimer();
            }
        }

        protected virtual void StartMatchCountdownTimer()
        {
            // The countdown is measured again from the start through Restart, while the match
            // stopwatch is only started; ResetStartingValues is the shown place that resets it.
            CountdownStopwatch.Restart();
            CountdownTimer.Start();
        }

        protected virtual void StartMatchTimer()
        {
            MatchStopwatch.Start();
            MatchTimer.Start();
        }

        protected void StopMatchCountdownTimer()
        {
            CountdownTimer.Stop();
            CountdownStopwatch.Stop();
        }

        protected void StopMatchTimer()
        {
            MatchTimer.Stop();
            MatchStopwatch.Stop();
        }

        protected void StopTimers()
        {
            StopMatchCountdownTimer();
            StopMatchTimer();
        }

        /// <summary>
        /// Once the countdown has run out the match starts.
        /// </summary>
        protected virtual void CountdownTimerOnTick()
        {
            // Checked once per tick, so play begins on the first tick at which the whole countdown
            // has elapsed, up to about a second after it ends.
            if (CountdownStopwatch.Elapsed >= Countdown)
            {
                StopMatchCountdownTimer();
                State = MatchPlayState.Running;
                StartMatchTimer();
            }
        }

        /// <summary>
        /// A replay runs its events up to now; either kind stops when the time is up.
        /// </summary>
        protected virtual void MatchTimerOnTick()
        {
            // Raised on every tick so that the bound remaining time updates, because TimeRemaining
            // has no setter to raise it.
            OnPropertyChanged(c => c.TimeRemaining);

            if (!IsLiveMatch)
            {
                ExecuteReplayEvents();
            }

            // A Duration of zero means no time limit, so the match runs until StopMatch is called
            // some other way.
            if (Duration > TimeSpan.Zero && MatchStopwatch.Elapsed >= Duration)
            {
                StopMatch();
            }
        }

        protected virtual void ResetStartingValues()
        {
            MatchStopwatch.Reset();
            CountdownStopwatch.Reset();
            MatchLog.RemoveAll();
            // ToList takes a snapshot of the devices before each one is reset.
            TeamHostDevices.ToList().ForEach(x => x.ResetStartingMatchValues());
        }

        #endregion Timers #############################################################

        #region Save ##################################################################

        /// <summary>
        /// Subscribed while live: waits for the save handle, then saves the match on a worker
        /// thread.
        /// </summary>
        protected void ChangeEventSubscription(bool subscribe)
        {
            // Passing false returns at once without touching the handle or any queued worker.
            if (!subscribe)
            {
                return;
            }

            // The handle is reset before queuing, so the worker waits for the next
            // ReleaseSaveHandle and not for an earlier one.
            _saveHandle.Reset();
            ThreadPool.QueueUserWorkItem(p =>
            {
                // The pool thread blocks until the handle is released; if the page has been
                // disposed by then, nothing is saved and the category stays unchanged.
                _saveHandle.WaitOne();
                if (!Disposed)
                {
                    // The save and OnSaveComplete run on the pool thread; if no service is found,
                    // only the save is skipped and OnSaveComplete still runs.
                    Container.GetObject<IMatchXmlService>()?.SaveMatch(this);
                    OnSaveComplete();
                }
            });
        }

        protected void ReleaseSaveHandle()
        {
            _saveHandle.Set();
        }

        protected virtual void OnSaveComplete()
        {
            // Once saved, the page moves under completed matches, where a replay is filed from the
            // start.
            PageCategory = DisplayResources.CompletedMatches;
        }

        #endregion Save ###############################################################

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the managed dispose path stops the timers, so no further tick reaches a
                // disposed page; both stopwatches stop as well.
                StopTimers();
            }

            base.Dispose(disposing);
        }
    }
}
