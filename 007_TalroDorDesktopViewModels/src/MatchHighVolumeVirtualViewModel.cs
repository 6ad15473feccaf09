/*
 * Runs a virtual high-volume match for the players team, from a timed start countdown through play
 * to a delayed save. StartMatch hands device start-up to a MatchStarterStopper on a pool thread,
 * which waits out the countdown unless CancelStartingMatch signals the shared AutoResetEvent
 * first. StopMatch stops the devices on a pool thread, then starts a save countdown whose end
 * calls ReleaseSaveHandle. After OnSaveComplete, or after StopSave skips the save, the match asks
 * HighVolumeMatch to delete it. Two one-second System.Timers timers only drive the displayed
 * countdowns, and MatchStatusMessage turns their state into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using TalroDor.Common.Enums;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Windows.Commands;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchHighVolumeVirtualViewModel : MatchPageViewModel
    {
        /// <summary>
        /// The save countdown starts at this value and loses one per OneSecond tick, so about 10
        /// ticks pass before ReleaseSaveHandle is called.
        /// </summary>
        private const int SaveWaitTimeSeconds = 10;
        private const int OneSecond = 1000;

        /// <summary>
        /// Signalled only by CancelStartingMatch, so that the pool thread in StartMatch wakes
        /// before its countdown timeout and abandons the start.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Both timers tick every OneSecond and only decrement the displayed counters; the switch
        /// to Playing is driven by the wait in StartMatch, not by these timers.
        /// </summary>
        private readonly System.Timers.Timer _saveMatchTimer;
        private readonly System.Timers.Timer _countDownMatchTimer;
        /// <summary>
        /// Created on the pool thread in StartMatch, and disposed and set to null in StopMatch, so
        /// it may be null at any other time.
        /// </summary>
        private MatchStarterStopper _matchStarter;

        public MatchHighVolumeVirtualViewModel(MatchSetupViewModel setupPage, MatchHighVolumePageViewModel highVolumeMatch)
        {
            HighVolumeMatch = highVolumeMatch;
            // The cast truncates the seconds, so a countdown of 90.7 seconds shows as 90.
            CountdownSeconds = (int)setupPage.SelectedMission.Countdown.TotalSeconds;
            TimeRemainingUntilSave = SaveWaitTimeSeconds;
            TimeRemainingUntilStart = CountdownSeconds;
            // Devices can be deleted only while State is Stopped; the command is created before
            // LoadNonPlayers because each team built there receives it.
            DeleteDeviceCommand = new RelayCommand(p => DeleteDevice((MatchHostDeviceViewModel)p), p => State == MatchPlayState.Stopped);
            StopSaveCommand = new RelayCommand(p => StopSave());
            CancelStartingMatchCommand = new RelayCommand(CancelStartingMatch);

            MatchType = MatchType.HighVolumeMatch;

            _saveMatchTimer = new System.Timers.Timer(OneSecond);
            // No SynchronizingObject is set, so Elapsed, and with it the counter property changes,
            // runs on a thread-pool thread.
            _saveMatchTimer.Elapsed += (sender, args) => SaveMatchTimerOnElapsed();

            _countDownMatchTimer = new System.Timers.Timer(OneSecond);
            _countDownMatchTimer.Elapsed += (sender, args) => StartMatchCountdownTimerOnElapsed();

            // Initialize runs first, then LoadNonPlayers adds the teams that PlayersTeam and
            // NonPlayersTeam are then picked from.
            Initialize(setupPage, false);
            LoadNonPlayers(setupPage);
            SetDefaultName();
            IsLiveMatch = false;
        }

        public MatchHighVolumePageViewModel HighVolumeMatch { get; set; }

        public ICommand DeleteDeviceCommand
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, ICommand>(c => c.DeleteDeviceCommand); }
            set { SetValue<MatchHighVolumeVirtualViewModel, ICommand>(c => c.DeleteDeviceCommand, value); }
        }

        public MatchTeamViewModel PlayersTeam
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, MatchTeamViewModel>(c => c.PlayersTeam); }
            set { SetValue<MatchHighVolumeVirtualViewModel, MatchTeamViewModel>(c => c.PlayersTeam, value); }
        }

        public MatchTeamViewModel NonPlayersTeam
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, MatchTeamViewModel>(c => c.NonPlayersTeam); }
            set { SetValue<MatchHighVolumeVirtualViewModel, MatchTeamViewModel>(c => c.NonPlayersTeam, value); }
        }

        public ICommand StopSaveCommand
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, ICommand>(c => c.StopSaveCommand); }
            set { SetValue<MatchHighVolumeVirtualViewModel, ICommand>(c => c.StopSaveCommand, value); }
        }

        public bool IsSyncingPlayers
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, bool>(c => c.IsSyncingPlayers); }
            set { SetValue<MatchHighVolumeVirtualViewModel, bool>(c => c.IsSyncingPlayers, value); }
        }

        public int TimeRemainingUntilSave
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, int>(c => c.TimeRemainingUntilSave); }
            set { SetValue<MatchHighVolumeVirtualViewModel, int>(c => c.TimeRemainingUntilSave, value, c => c.MatchStatusMessage); }
        }

        public int CountdownSeconds
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, int>(c => c.CountdownSeconds); }
            set { SetValue<MatchHighVolumeVirtualViewModel, int>(c => c.CountdownSeconds, value); }
        }

        public int TimeRemainingUntilStart
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, int>(c => c.TimeRemainingUntilStart); }
            set { SetValue<MatchHighVolumeVirtualViewModel, int>(c => c.TimeRemainingUntilStart, value, c => c.MatchStatusMessage); }
        }

        /// <summary>
        /// The save countdown wins over the start countdown, which wins over the live elapsed time
        /// shown as mm:ss; otherwise the message is empty.
        /// </summary>
        public string MatchStatusMessage
        {
            get
            {
                if (SaveTimerRunning)
                    return DisplayResources.SavingInXSeconds.FormatWith(TimeRemainingUntilSave);

                if (CountdownTimerRunning)
                    return DisplayResources.StartingInXSeconds.FormatWith(TimeRemainingUntilStart);

                return IsLiveMatch
                    ? MatchDurationDispatchTimer.ElapsedTimeSpan.ToString(@"mm\:ss")
                    : string.Empty;
            }
        }

        public bool SaveTimerRunning
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, bool>(c => c.SaveTimerRunning); }
            set { SetValue<MatchHighVolumeVirtualViewModel, bool>(c => c.SaveTimerRunning, value, c => c.MatchStatusMessage); }
        }

        public bool CountdownTimerRunning
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, bool>(c => c.CountdownTimerRunning); }
            set { SetValue<MatchHighVolumeVirtualViewModel, bool>(c => c.CountdownTimerRunning, value, c => c.MatchStatusMessage); }
        }

        public bool ShowStartMatch
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, bool>(c => c.ShowStartMatch); }
            set { SetValue<MatchHighVolumeVirtualViewModel, bool>(c => c.ShowStartMatch, value); }
        }

        public ICommand CancelStartingMatchCommand
        {
            get { return GetValue<MatchHighVolumeVirtualViewModel, ICommand>(c => c.CancelStartingMatchCommand); }
            set { SetValue<MatchHighVolumeVirtualViewModel, ICommand>(c => c.CancelStartingMatchCommand, value); }
        }

        protected override void MatchDurationDispatchTimer_Tick(object sender, EventArguments.DurationDispatchTimerTickEventArgs e)
        {
            base.MatchDurationDispatchTimer_Tick(sender, e);
            // The elapsed time is not a stored property, so each duration tick raises the change
            // for the message explicitly.
            OnPropertyChanged<MatchHighVolumeVirtualViewModel, string>(c => c.MatchStatusMessage);
        }

        private void CancelStartingMatch(object obj)
        {
            // Wakes the waiting worker in StartMatch, whose WaitOne then returns true and leaves
            // before devices are set to Playing.
            _autoResetEvent.Set();
            _countDownMatchTimer.Stop();
            IsLiveMatch = false;
            State = MatchPlayState.Stopped;
            // The worker may not have created the starter yet, so the null check is needed.
            _matchStarter?.StopMatch(true);
            // Restores the full countdown so the next start shows the whole count again.
            TimeRemainingUntilStart = CountdownSeconds;
            CountdownTimerRunning = false;
        }

        protected override void ReloadMatchHostDevice(MatchHostDeviceViewModel matchHostDeviceViewModel, bool start)
        {
            // Do Nothing
        }

        private void SetDefaultName()
        {
            DateTime now = DateTime.Now;
            string nowString = string.Format("{0} {1}", now.ToShortDateString(), now.ToShortTimeString());
            Name = string.Format(DisplayResources.DefaultMatchName, nowString);
        }

        protected override bool CanStartMatch()
        {
            // Besides answering, this stores the answer in ShowStartMatch; starting needs a
            // stopped, non-live match with at least one player device and no sync in progress.
            ShowStartMatch = State == MatchPlayState.Stopped && PlayersTeam.HasAnyMatchHostDevices && !IsLiveMatch && !IsSyncingPlayers;
            return ShowStartMatch;
        }

        protected override void StartMatch()
        {
            // IsLiveMatch is set at once on the calling thread, so a second call made during the
            // countdown returns here.
            if (IsLiveMatch)
                return;

            IsLiveMatch = true;
            State = MatchPlayState.Starting;
            Started = DateTime.Now;

            // The worker holds the thread for the whole countdown, because WaitOne blocks until a
            // cancel or the timeout.
            System.Threading.ThreadPool.QueueUserWorkItem(p =>
            {
                _matchStarter = new MatchStarterStopper(PlayersTeam.TeamHostDevices)
                {
                    SetStatusRateAfterStart = false,
                    CountdownMilliseconds = (int)CountDownDurationDispatchTimer.TotalDurationMilliseconds,
                    MinimumStatusRateMilliseconds = OneSecond,
                    MaximumStatusRateMilliseconds = OneSecond * 3
                };

                StartCountdownTimer();
                _matchStarter.StartMatch();

                // Returns true only when CancelStartingMatch signals; with a countdown of 30000 ms
                // and no cancel it returns false after 30 s and play begins.
                var isCanceled = _autoResetEvent.WaitOne((int)CountDownDurationDispatchTimer.TotalDurationMilliseconds);
                if (isCanceled)
                    return;

                // Throws if any player device has no equipment entry with the same Zigbee address.
                SetHighVolumeEquipmentStatus(DeviceConnectionStatus.Playing);
                SetHostDeviceMatchStatus(MatchDeviceStatus.Playing);

                State = MatchPlayState.Playing;
                StartMatchTimer();
            });
        }

        public void Stop()
        {
            StopMatch();
        }

        protected override void CheckHostDeviceStatuses()
        {
            // do nothing
        }

        protected override void StopMatch()
        {
            // IsLiveMatch is cleared before the worker is queued, so repeated calls while stopping
            // are ignored.
            if (!IsLiveMatch)
                return;

            StopMatchTimer();
            IsLiveMatch = false;
            System.Threading.ThreadPool.QueueUserWorkItem(x =>
            {
                ChangeEventSubscription(false);
                State = MatchPlayState.Stopping;
                // The starter must stop the devices before it is disposed and dropped; a later
                // StopMatch in the same run would find it null.
                _matchStarter.StopMatch(false);
                State = MatchPlayState.Finished;
                _matchStarter.Dispose();
                _matchStarter = null;
                SetHostDeviceMatchStatus(MatchDeviceStatus.Stopped);
                SetHighVolumeEquipmentStatus(DeviceConnectionStatus.Available);

                // The save is not started here directly; it waits for the save countdown to reach
                // zero.
                StartSaveTimer();
            });
        }

        private void StopSave()
        {
            // Stopping the timer first keeps ReleaseSaveHandle from running; the match is then
            // removed without being saved by this path.
            StopSaveTimer();
            HighVolumeMatch.DeleteMatch(this);
        }

        protected override void OnSaveComplete()
        {
            // The match is removed from the page only after the base save handling has run.
            base.OnSaveComplete();
            //Remove the match here
            HighVolumeMatch.DeleteMatch(this);
        }

        private void StartSaveTimer()
        {
            _saveMatchTimer.Start();
            SaveTimerRunning = true;
        }

        private void StopSaveTimer()
        {
            _saveMatchTimer.Stop();
            SaveTimerRunning = false;
        }

        private void StartCountdownTimer()
        {
            _countDownMatchTimer.Start();
            CountdownTimerRunning = true;
        }

        private void StopCountdownTimer()
        {
            _countDownMatchTimer.Stop();
            CountdownTimerRunning = false;
        }

        private void SaveMatchTimerOnElapsed()
        {
            // Runs on a timer thread; starting at 10, the tenth tick reaches 0, stops the timer
            // and releases the save.
            TimeRemainingUntilSave--;

            if (TimeRemainingUntilSave <= 0)
            {
                StopSaveTimer();
                ReleaseSaveHandle();
            }
        }

        private void StartMatchCountdownTimerOnElapsed()
        {
            // Only the display stops at zero; StartMatch moves to Playing when its own wait times
            // out.
            TimeRemainingUntilStart--;

            if (TimeRemainingUntilStart <= 0)
            {
                StopCountdownTimer();
            }
        }

        protected override void CheckForGameComplete()
        {
            // HasAnyMatchHostDevices is checked because All is true for an empty team, which would
            // stop a match that has no players.
            if (PlayersTeam.HasAnyMatchHostDevices && PlayersTeam.TeamHostDevices.All(x => x.MatchDeviceStatus == MatchDeviceStatus.Stopped))
                StopMatch();
        }

        protected override void WeaponCheckSet(bool weaponCheckOn)
        {
            WeaponCheckOn = weaponCheckOn;

            foreach (var hostDevice in TeamHostDevices)
            {
                // Each host device gets its own command, sent to its Zigbee address several times
                // through SendRepeated.
                var command = new ServerSetLobbyUsage(hostDevice.ZigbeeAddress, WeaponCheckOn);
                command.SendRepeated(10, 5);
            }
        }

        private void LoadNonPlayers(MatchSetupViewModel setupPage)
        {
            // Only mission teams with at least one standard or special-role host device become
            // match teams; the flag marks those of the NonPlayers display type.
            IEnumerable<GameModeTeamViewModel> nonPlayerTeams = setupPage.SelectedMission.Teams.Where(x => x.AllHostDevicesFromStandardOrSpecialPlayerRoles.Any());

            IEnumerable<MatchTeamViewModel> matchTeamViewModels = nonPlayerTeams.Select(x => new MatchTeamViewModel(x, x.DisplayType == GameModeTeamDisplayType.NonPlayers, DeleteDeviceCommand));

            foreach (MatchTeamViewModel matchTeamViewModel in matchTeamViewModels)
            {
                AddTeam(matchTeamViewModel);
            }

            // A new empty team is used when none matches, so later code can read PlayersTeam and
            // NonPlayersTeam without null checks.
            PlayersTeam = Teams.FirstOrDefault(x => x.DisplayType == GameModeTeamDisplayType.Players) ?? new MatchTeamViewModel();
            NonPlayersTeam = Teams.FirstOrDefault(x => x.DisplayType == GameModeTeamDisplayType.NonPlayers) ?? new MatchTeamViewModel();
        }

        private void SetHighVolumeEquipmentStatus(DeviceConnectionStatus status)
        {
            foreach (MatchHostDeviceViewModel device in PlayersTeam.TeamHostDevices)
            {
                HighVolumeEquipmentViewModel highValEquip = HighVolumeMatch.Equipment.First(x => x.ZigbeeAddress == device.ZigbeeAddress);
                highValEquip.DeviceConnectionStatus = status;
            }
        }

        private void SetHostDeviceMatchStatus(MatchDeviceStatus matchDeviceStatus)
        {
            // Only the players team is changed; devices in NonPlayersTeam keep their status.
            PlayersTeam.TeamHostDevices.ForEach(x => x.MatchDeviceStatus = matchDeviceStatus);
        }

        public void StopDevice(string rfidAddress)
        {
            // Devices are matched by RFID address; unknown or already stopped devices are ignored,
            // so repeated reports do nothing.
            MatchHostDeviceViewModel hostDevice = PlayersTeam.TeamHostDevices.FirstOrDefault(x => x.RfidAddress == rfidAddress);
            if (hostDevice == null || hostDevice.MatchDeviceStatus == MatchDeviceStatus.Stopped)
                return;
            hostDevice.MatchDeviceStatus = MatchDeviceStatus.Stopped;
            // Each newly stopped device may be the last one, so the completion check runs after
            // every stop.
            hostDevice.Ping();
            CheckForGameComplete();
        }

        private void DeleteDevice(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // Only devices of the players team can be deleted; null or other devices are ignored.
            if (matchHostDeviceViewModel == null || !PlayersTeam.TeamHostDevices.Contains(matchHostDeviceViewModel))
                return;

            matchHostDeviceViewModel.Parent.Remove(matchHostDeviceViewModel);
            // After the device leaves its team, HighVolumeMatch clears its reservation.
            HighVolumeMatch.ClearReservationSync(matchHostDeviceViewModel, true);
        }

        public bool Contains(HighVolumeEquipmentViewModel matchHostDeviceViewModel)
        {
            // Equipment and devices are compared by Zigbee address, not by reference.
            return TeamHostDevices.Any(x => x.ZigbeeAddress == matchHostDeviceViewModel.ZigbeeAddress);
        }

        protected override void OnStateChanged(MatchPlayState value)
        {
            base.OnStateChanged(value);
            // ShowStartMatch depends on State, so bindings are told to read it again whenever the
            // state changes.
            OnPropertyChanged<MatchHighVolumeVirtualViewModel, bool>(c => c.ShowStartMatch);
        }

        protected override void Dispose(bool disposing)
        {
            // The Disposed check inside the lock makes a second call do nothing; the starter is
            // disposed only when disposing is true.
            lock (this)
            {
                if (Disposed)
                    return;

                if (disposing)
                {
                    _matchStarter?.Dispose();
                }

                base.Dispose(disposing);
            }
        }
    }
}
