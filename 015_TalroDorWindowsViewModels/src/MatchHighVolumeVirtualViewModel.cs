/*
 * Drives one queued high-volume match on behalf of a MatchHighVolumePageViewModel, which supplies
 * the sync, reservation and delete commands and the equipment list. After construction the match
 * sits with only the devices on its player team. Starting it runs the countdown and the start
 * sequence on a thread-pool worker, then marks those devices as in game. The match stops when
 * every player device is marked Complete or when Stop is called. After it stops, a one-second
 * timer counts down from ten and then releases the save. Once the match is saved, or when the save
 * is cancelled, the owning page's delete command removes it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Helpers;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Windows.Commands;
using ZigbeeTimer = System.Timers.Timer;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels
{
    public class MatchHighVolumeVirtualViewModel : MatchPageViewModel
    {
        /// <summary>
        /// Seeds the save countdown, so the save is released about ten seconds after the match
        /// stops. WeaponCheckSet also passes it to SendRepeated.
        /// </summary>
        private const int SaveWaitTimeSeconds = 10;
        private const int OneSecond = 1000;

        /// <summary>
        /// A System.Timers.Timer, whose Elapsed handler runs on a thread-pool thread rather than
        /// the UI thread. Its default AutoReset makes it tick every second until stopped.
        /// </summary>
        private readonly ZigbeeTimer _saveMatchTimer;

        /// <summary>
        /// Created by StartMatch's worker, and disposed and cleared by StopMatch's worker. Dispose
        /// also disposes it if it is still set.
        /// </summary>
        private MatchStarterStopper _matchStarter;

        #region Constructors #################################################################

        public MatchHighVolumeVirtualViewModel(MatchSetupPageViewModel setupPage, MatchHighVolumePageViewModel highVolumeMatch)
            : base("HighVolumeFeature")
        {
            HighVolumeMatch = highVolumeMatch;

            // These commands are borrowed from the owning page, so running them acts on the page's
            // own queue and devices.
            StartPlayersSyncCommand = highVolumeMatch.StartPlayersSyncCommand;
            StopPlayersSyncCommand = highVolumeMatch.StopPlayersSyncCommand;
            ClearReservationSyncCommand = highVolumeMatch.ClearReservationSyncCommand;
            DeleteCommand = highVolumeMatch.DeleteMatchCommand;

            TimeRemainingUntilSave = SaveWaitTimeSeconds;

            // Removing a device is only allowed while the match is WaitingOnStart. The command
            // must exist before LoadNonPlayers, because each team built there is handed this
            // command.
            DeleteDeviceCommand = new RelayCommand(p => DeleteDevice((MatchHostDeviceViewModel) p), p => State == MatchPlayState.WaitingOnStart);
            StopSaveCommand = new RelayCommand(p => StopSave());

            _saveMatchTimer = new System.Timers.Timer(OneSecond);
            _saveMatchTimer.Elapsed += (sender, args) => SaveMatchTimerOnElapsed();

            Initialize(setupPage, false);

            // Runs after Initialize, because LoadNonPlayers adds teams and then reads them back
            // from Teams to pick the player and spectator teams.
            LoadNonPlayers(setupPage);
            SetDefaultName();
            IsLiveMatch = false;
        }

        #endregion Constructors ###############################################################

        #region Properties ####################################################################

        protected MatchHighVolumePageViewModel HighVolumeMatch { get; set; }

        public ICommand StartPlayersSyncCommand
        {
            get { return GetValue(() => StartPlayersSyncCommand); }
            set { SetValue(() => StartPlayersSyncCommand, value); }
        }

        public ICommand StopPlayersSyncCommand
        {
            get { return GetValue(() => StopPlayersSyncCommand); }
            set { SetValue(() => StopPlayersSyncCommand, value); }
        }

        public ICommand DeleteCommand
        {
            get { return GetValue(() => DeleteCommand); }
            set { SetValue(() => DeleteCommand, value); }
        }

        public ICommand DeleteDeviceCommand
        {
            get { return GetValue(() => DeleteDeviceCommand); }
            set { SetValue(() => DeleteDeviceCommand, value); }
        }

        public ICommand ClearReservationSyncCommand
        {
            get { return GetValue(() => ClearReservationSyncCommand); }
            set { SetValue(() => ClearReservationSyncCommand, value); }
        }

        public MatchTeamViewModel PlayersTeam
        {
            get { return GetValue(() => PlayersTeam); }
            set { SetValue(() => PlayersTeam, value); }
        }

        public MatchTeamViewModel NonPlayersTeam
        {
            get { return GetValue(() => NonPlayersTeam); }
            set { SetValue(() => NonPlayersTeam, value); }
        }

        public ICommand StopSaveCommand
        {
            get { return GetValue(() => StopSaveCommand); }
            set { SetValue(() => StopSaveCommand, value); }
        }

        public bool IsSyncingPlayers
        {
            get { return GetValue(() => IsSyncingPlayers); }
            set { SetValue(() => IsSyncingPlayers, value); }
        }

        public int TimeRemainingUntilSave
        {
            get { return GetValue(() => TimeRemainingUntilSave); }
            // Passes SavingInMessage as the dependent property, since that text is built from this
            // value.
            set { SetValue(() => TimeRemainingUntilSave, value, () => SavingInMessage); }
        }

        public string SavingInMessage => DisplayResources.SavingInXSeconds.FormatWith(TimeRemainingUntilSave);

        public bool SaveTimerRunning
        {
            get { return GetValue(() => SaveTimerRunning); }
            set { SetValue(() => SaveTimerRunning, value); }
        }

        #endregion Properties #################################################################

        #region Methods #######################################################################

        /// <summary>
        /// Overrides the base reload without calling it, so no host device is reloaded for this
        /// match.
        /// </summary>
        protected override void ReloadMatchHostDevice(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
        }

        private void SetDefaultName()
        {
            var timeNow = DateTime.Now;
            var timeNowString = string.Format("{0} {1}", timeNow.ToShortDateString(), timeNow.ToShortTimeString());
            Name = string.Format(DisplayResources.DefaultMatchName, timeNowString);
        }

        protected override bool CanStartMatch()
        {
            // A start needs a ReadyToStart state, at least one player device, no live match and no
            // player sync in progress.
            return State == MatchPlayState.ReadyToStart &&
                   PlayersTeam.MatchHostDevices.Any() &&
                   !IsLiveMatch &&
                   !IsSyncingPlayers;
        }

        protected override void StartMatch()
        {
            // IsLiveMatch is set before the worker is queued, so a second call is ignored while
            // the first start is still counting down.
            if (IsLiveMatch)
            {
                return;
            }

            IsLiveMatch = true;

            State = MatchPlayState.Countdown;
            Started = DateTime.Now;

            // The countdown wait and the start sequence run on a worker, so the caller is not
            // blocked for the countdown.
            ThreadPool.QueueUserWorkItem(p =>
            {
                // Only the player team's host devices are started. Spectator devices are left out.
                _matchStarter = new MatchStarterStopper(PlayersTeam.MatchHostDevices)
                {
                    SetStatusRate = false,
                    CountdownMilliseconds = (int) Countdown.TotalMilliseconds
                };

                _matchStarter.StartMatch();
                // Sleeps for the countdown before moving to Running, so devices and equipment show
                // in-game only once the countdown has run out.
                Thread.Sleep((int) Countdown.TotalMilliseconds);

                SetHighVolumeEquipmentStatus(DeviceConnectionStatus.SyncedAndInGame);
                SetHostDeviceMatchStatus(MatchDeviceStatus.InGame);

                State = MatchPlayState.Running;
                StartMatchTimer();
            });
        }

        public void Stop()
        {
            StopMatch();
        }

        protected override void StopMatch()
        {
            if (!IsLiveMatch)
            {
                return;
            }

            // The match timer is stopped and IsLiveMatch cleared at once. This turns any repeated
            // stop into a no-op before the worker runs.
            StopMatchTimer();
            IsLiveMatch = false;

            ThreadPool.QueueUserWorkItem(x =>
            {
                State = MatchPlayState.Stopping;
                // The stop call finishes before the state becomes Completed and the starter is
                // disposed and cleared.
                _matchStarter.StopMatch();

                State = MatchPlayState.Completed;
                _matchStarter.Dispose();
                _matchStarter = null;

                SetHostDeviceMatchStatus(MatchDeviceStatus.Complete);
                SetHighVolumeEquipmentStatus(DeviceConnectionStatus.SyncedAndReady);

                // Starting the save countdown last means the save can only be released after the
                // device statuses are updated.
                StartSaveTimer();
            });
        }

        private void StopSave()
        {
            StopSaveTimer();
            // Cancels the pending save and deletes the match straight away through the owning
            // page.
            DeleteCommand.Execute(this);
        }

        protected override void OnSaveComplete()
        {
            base.OnSaveComplete();
            // A saved match is deleted from the owning page just like a cancelled one.
            DeleteCommand.Execute(this);
        }

        #region Save Timer ################################################################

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

        private void SaveMatchTimerOnElapsed()
        {
            // Runs once per timer tick. Starting from 10, the tenth tick brings this to 0, which
            // stops the timer and releases the save.
            TimeRemainingUntilSave--;

            if (TimeRemainingUntilSave <= 0)
            {
                StopSaveTimer();
                ReleaseSaveHandle();
            }
        }

        #endregion Save Timer #############################################################

        protected override void CheckForGameComplete()
        {
            // The Any check matters because All is true for an empty team, which would otherwise
            // stop a match that has no player devices.
            if (PlayersTeam.MatchHostDevices.Any())
            {
                if (PlayersTeam.MatchHostDevices.All(x => x.MatchDeviceStatus == MatchDeviceStatus.Complete))
                {
                    StopMatch();
                }
            }
        }

        protected override void WeaponCheckSet(bool weaponCheckOn)
        {
            WeaponCheckOn = weaponCheckOn;

            foreach (var hostDevice in TeamHostDevices)
            {
                // Sends the lobby-usage flag to every team host device, players and spectators
                // alike, using repeated sends.
                new ServerSetLobbyUsage(hostDevice.ZigbeeAddress, WeaponCheckOn).SendRepeated(SaveWaitTimeSeconds, 5);
            }
        }

        private void LoadNonPlayers(MatchSetupPageViewModel setupPage)
        {
            // Only setup teams that have host devices become match teams. A team's Spectator
            // display type sets the flag passed to MatchTeamViewModel.
            var unassignedTeams = setupPage.SelectedGameMode.Teams.Where(x => x.TeamHostDevices.Any());
            var teams = unassignedTeams.Select(x => new MatchTeamViewModel(x, x.DisplayType == PelbeNo.Common.Enums.GameModeTeamDisplayType.Spectator, DeleteDeviceCommand));

            foreach (var team in teams)
            {
                AddTeam(team);
            }

            // Falls back to empty teams so later code can read PlayersTeam and NonPlayersTeam
            // without null checks. Only the first player team and the first spectator team are
            // used.
            PlayersTeam = Teams.FirstOrDefault(x => x.DisplayType == PelbeNo.Common.Enums.GameModeTeamDisplayType.Player) ?? new MatchTeamViewModel();
            NonPlayersTeam = Teams.FirstOrDefault(x => x.DisplayType == PelbeNo.Common.Enums.GameModeTeamDisplayType.Spectator) ?? new MatchTeamViewModel();
        }

        private void SetHighVolumeEquipmentStatus(DeviceConnectionStatus status)
        {
            foreach (var device in PlayersTeam.MatchHostDevices)
            {
                // First throws when no equipment entry shares the device's Zigbee address, so
                // every player device must appear in the owning page's equipment.
                var hvDevice = HighVolumeMatch.Equipment.First(x => x.ZigbeeAddress == device.ZigbeeAddress);
                hvDevice.ForceConnectionStatus(status);
            }
        }

        private void SetHostDeviceMatchStatus(MatchDeviceStatus matchDeviceStatus)
        {
            PlayersTeam.MatchHostDevices.ForEach(x => x.MatchDeviceStatus = matchDeviceStatus);
        }

        public void StopDevice(string rfidAddress)
        {
            // Devices are matched by RFID address. An unknown address, or a device already
            // Complete, is ignored.
            var toStop = PlayersTeam.MatchHostDevices.FirstOrDefault(x => x.RfidAddress == rfidAddress);

            if (toStop == null || toStop.MatchDeviceStatus == MatchDeviceStatus.Complete)
            {
                return;
            }

            toStop.MatchDeviceStatus = MatchDeviceStatus.Complete;
            // The device is marked Complete before the game-complete check, so the last device to
            // stop ends the match.
            toStop.Ping();

            CheckForGameComplete();
        }

        private void DeleteDevice(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // A null device, or one not on the player team, is ignored. Only player devices can be
            // removed and have their reservation cleared.
            if (matchHostDeviceViewModel == null ||
                !PlayersTeam.MatchHostDevices.Contains(matchHostDeviceViewModel))
            {
                return;
            }

            PlayersTeam.MatchHostDevices.Remove(matchHostDeviceViewModel);
            // The device leaves the team first, and its reservation is then cleared through the
            // owning page's command.
            ClearReservationSyncCommand.Execute(matchHostDeviceViewModel);
        }

        public bool Contains(HighVolumeEquipmentViewModel matchHostDeviceViewModel)
        {
            // Matches on Zigbee address across every team host device, not only the player team.
            return TeamHostDevices.Any(x => x.ZigbeeAddress == matchHostDeviceViewModel.ZigbeeAddress);
        }

        #endregion Methods ####################################################################

        #region Cleanup #######################################################################

        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (Disposed)
                {
                    return;
                }

                // The starter is only disposed on an explicit dispose, and only while a match
                // start has left one in place.
                if (disposing && _matchStarter != null)
                {
                    _matchStarter.Dispose();
                }

                base.Dispose(disposing);
            }
        }

        #endregion Cleanup ####################################################################
    }
}
