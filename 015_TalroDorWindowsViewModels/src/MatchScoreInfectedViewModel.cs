/*
 * Runs scoring for a virus-outbreak match in which survivors who are killed join the infected
 * side. Init picks the survivor team, sets their health, creates a score counter from their head
 * count and, in live matches, starts a revive-check timer. During the countdown, survivors'
 * devices flash one at a time in random order on a worker thread. StartMatch resolves the infected
 * team and infects one random survivor, which stops the flashing. PlayerKilled either infects a
 * survivor or respawns an infected player after a delay, and the timer resends respawn requests
 * until PlayerServerRespawned confirms them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using TalroDor.Windows.ViewModels.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.Common.Languages;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;

namespace TalroDor.Windows.ViewModels
{
    public class MatchScoreInfectedViewModel : MatchScoreViewModel
    {
        private const int InfectedStartingHealth = 100;
        private const int SurvivorsStartingHealth = 100;
        /// <summary>
        /// Delay between a kill and the respawn as infected, used both for newly infected survivors
        /// and for infected players who are killed.
        /// </summary>
        private const int InfectedRespawnTimeMilliseconds = 5000;
        private const int HealthReturnedForKillingInfected = 50;
        private const int TimeBetweenPlayerLightupMilliseconds = 100;
        private readonly MatchHostDeviceViewModelKillQueue _matchHostDeviceViewModelKillQueue = new MatchHostDeviceViewModelKillQueue();
        private readonly MatchHostDeviceViewModelRespawnQueue _matchHostDeviceViewModelRespawnQueue =
            new MatchHostDeviceViewModelRespawnQueue();
        private readonly MatchStandardPageViewModel _match;
        /// <summary>
        /// Fires every 750 ms and resends respawn requests that have waited at least 500 ms without
        /// acknowledgement, so a pending revive repeats roughly every 0.75 to 1.5 seconds.
        /// </summary>
        private readonly System.Timers.Timer _reviveCheckTimer;
        /// <summary>
        /// Respawn requests awaiting acknowledgement; locked on itself because worker threads, the
        /// timer thread and PlayerServerRespawned all touch it.
        /// </summary>
        private readonly List<PlayerToRevive> _playersToRevive = new List<PlayerToRevive>();
        /// <summary>
        /// Loop condition for the lightup worker; clearing it ends the loop after its current
        /// sleep.
        /// </summary>
        private bool _lightUpPlayersRunning;
        private readonly ServerFlashAndAcknowledgementSenderCollection _serverFlashAndAcknowledgementSenderCollection =
            new ServerFlashAndAcknowledgementSenderCollection();

        public MatchScoreInfectedViewModel(MatchStandardPageViewModel match)
            : base(match.GameModeType, match.MatchType, match.LeftSideTeamGroup, match.RightSideTeamGroup)
        {
            // Accepts only the Infected winning mode together with the VirusOutbreak game mode.
            if (match.WinningMode != WinningMode.Infected ||
                match.GameModeType != GameModeType.VirusOutbreak) throw new InvalidOperationException("Wrong Mode Set for Infected");

            IsLiveMatch = match.IsLiveMatch;
            _match = match;
            _reviveCheckTimer = new System.Timers.Timer(750);
            _reviveCheckTimer.Elapsed += ReviveCheckTimerOnElapsed;
        }

        public MatchTeamViewModel InfectedTeam
        {
            get { return GetValue(() => InfectedTeam); }
            set { SetValue(() => InfectedTeam, value); }
        }

        public MatchTeamViewModel SurvivorsTeam
        {
            get { return GetValue(() => SurvivorsTeam); }
            set { SetValue(() => SurvivorsTeam, value); }
        }

        public ScoreIntViewModel SurvivorsRemaining
        {
            get { return GetValue(() => SurvivorsRemaining); }
            set { SetValue(() => SurvivorsRemaining, value); }
        }

        public override void Init(bool isLiveMatch)
        {
            base.Init(isLiveMatch);
            // SurvivorsTeam must be set first because the health update and the score counter both
            // read it.
            SetSurivorsTeam();
            UpdateSurvivorPlayersHealth();
            CreateScoreViewModel();
            // The revive timer runs only for live matches.
            if (IsLiveMatch) StartReviveCheckTimer();
        }

        public override void StartCountdown()
        {
            base.StartCountdown();
            // Flashing continues from the countdown until RandomlyInfectPlayer or Stop clears the
            // running flag.
            StartLightupPlayers();
        }

        public override void StartMatch()
        {
            base.StartMatch();
            SetInfectedTeam();

            // The first infection happens only in live matches, after the infected team is known.
            if (IsLiveMatch) RandomlyInfectPlayer();
        }

        public override void Stop()
        {
            base.Stop();
            _matchHostDeviceViewModelKillQueue.Stop();
            _matchHostDeviceViewModelRespawnQueue.Stop();
            TurnOffAllFlashing();
        }

        private void TurnOffAllFlashing()
        {
            _lightUpPlayersRunning = false;
            // Flashing is turned off twice: the flag stops the per-device loop, and a TurnOff
            // broadcast is sent repeatedly on a worker thread.
            ThreadPool.QueueUserWorkItem(s =>
            {
                ServerFlash flash = new ServerFlash(ServerFlashType.TurnOff);
                flash.SendRepeated(25, 5);
            });
        }

        private void RandomlyInfectPlayer()
        {
            ThreadPool.QueueUserWorkItem(s =>
            {
                // Waits out one lightup interval so the loop sees the cleared flag before a player
                // is infected.
                StopLightingUpPlayers();

                int count = SurvivorsTeam.MatchHostDevices.Count;
                // Picks an index from 0 to count-1 among the current survivors.
                int random = Random.Next(0, count);
                MatchHostDeviceViewModel device = SurvivorsTeam.MatchHostDevices[random];
                InfectPlayer(device);
            });
        }

        private void StartLightupPlayers()
        {
            // The lock with the flag check lets only one lightup loop start, even if the countdown
            // starts twice.
            lock (this)
            {
                if (_lightUpPlayersRunning) return;

                _lightUpPlayersRunning = true;
            }

            ThreadPool.QueueUserWorkItem(s =>
            {
                int count = SurvivorsTeam.MatchHostDevices.Count;
                List<int> alreadyChoosen = new List<int>();
                while (_lightUpPlayersRunning)
                {
                    // Once every index has been used, the list is cleared, so each survivor
                    // flashes once per round; with 3 survivors a round might be 2, 0, 1 and then
                    // start over.
                    if (alreadyChoosen.Count >= count) alreadyChoosen.Clear();
                    int random;

                    do
                    {
                        random = Random.Next(0, count);
                    } while (alreadyChoosen.Contains(random));

                    alreadyChoosen.Add(random);

                    MatchHostDeviceViewModel device = SurvivorsTeam.MatchHostDevices[random];
                    device.Flash(ServerFlashType.LightUp, null);
                    // With 3 survivors and a 100 ms gap, a full round takes about 300 ms.
                    Thread.Sleep(TimeBetweenPlayerLightupMilliseconds);
                }
            });
        }

        private void StopLightingUpPlayers()
        {
            _lightUpPlayersRunning = false;
            Thread.Sleep(TimeBetweenPlayerLightupMilliseconds);
        }

        private void SetInfectedTeam()
        {
            // With a single team, a hidden, red, force-visible Infected team numbered 2 is created
            // and added on the UI thread; otherwise the team that is not the survivors is used.
            if (Teams.Count == 1)
            {
                InfectedTeam = new MatchTeamViewModel
                {
                    DisplayFakeHeartRate = _match.DisplayFakeHeartRate,
                    CurrentView = _match.CurrentView,
                    TeamNumber = 2,
                    Name = DisplayResources.Infected,
                    Color = TeamColor.Red,
                    DisplayType = GameModeTeamDisplayType.Hidden,
                    ForceVisible = true
                };

                UiThread.Invoke(() =>
                {
                    _match.AddTeam(InfectedTeam);
                    SetTeamGroups(_match.LeftSideTeamGroup, _match.RightSideTeamGroup);
                });
            }
            else InfectedTeam = Teams.First(x => x != SurvivorsTeam);

            InfectedTeam.TeamCount = 2;
        }

        private void SetSurivorsTeam()
        {
            // Survivors are the team found by the Player role.
            SurvivorsTeam = GetMatchTeamViewModelByRoleType(RoleType.Player);
            SurvivorsTeam.TeamCount = 2;
        }

        private void UpdateSurvivorPlayersHealth()
        {
            SurvivorsTeam.MatchHostDevices.ForEach(x => x.UpdateCurrentAndStartingHealth(SurvivorsStartingHealth));
        }

        private void CreateScoreViewModel()
        {
            // The counter starts at the survivor count, e.g. 6, and drops by one per infection;
            // the game ends at 0.
            SurvivorsRemaining = new ScoreIntViewModel(SurvivorsTeam, SurvivorsTeam.MatchHostDevices.Count);
        }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // The infected win only when the survivor team has no devices left.
            yield return SurvivorsTeam.MatchHostDevices.Count == 0 ? InfectedTeam : SurvivorsTeam;
        }

        public override bool IsGameComplete()
        {
            // Reaching zero also stops the revive timer, so no further respawns are resent.
            bool gameComplete = SurvivorsRemaining.Score == 0;
            if (gameComplete) StopReviveCheckTimer();
            return gameComplete;
        }

        public override bool AcceptClientHitDamaged(MatchHostDeviceViewModel shooterDevice,
            MatchHostDeviceViewModel shotDevice)
        {
            // Hits between teammates are ignored; only cross-team hits count.
            return shooterDevice.Parent != shotDevice.Parent;
        }

        public override bool AcceptClientKilled(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            return shooterDevice.Parent != shotDevice.Parent;
        }

        public override bool AcceptServerKilled(MatchHostDeviceViewModel device)
        {
            // A server-confirmed kill leaves the kill queue and is accepted only if the device is
            // not already dead.
            _matchHostDeviceViewModelKillQueue.RemoveFromQueue(device);
            return !device.IsDead;
        }

        public void PlayerKilled(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            // A survivor who is killed becomes infected; killing an infected player heals the
            // shooter by 50 and sends that player back through the respawn cycle.
            if (shotDevice.Parent == SurvivorsTeam) InfectPlayer(shotDevice);
            else
            {
                shooterDevice.MarkHealed(HealthReturnedForKillingInfected, true);
                KillInfected(shotDevice);
            }
        }

        private void InfectPlayer(MatchHostDeviceViewModel device)
        {
            ThreadPool.QueueUserWorkItem(s =>
            {
                // After the kill and the respawn delay, the device changes role, score, team and
                // health, then moves between the team collections on the UI thread before the
                // respawn request goes out.
                KillPlayer(device);
                Thread.Sleep(InfectedRespawnTimeMilliseconds);

                device.RoleType = RoleType.Infected;
                SurvivorsRemaining.DecrementScore();
                device.ChangeTeam(InfectedTeam);
                device.UpdateCurrentAndStartingHealth(InfectedStartingHealth);

                SurvivorsTeam.MatchHostDevices.RemoveOnUi(device);
                InfectedTeam.MatchHostDevices.AddOnUi(device);

                RevivePlayerAsInfected(device);
            });
        }

        private void KillInfected(MatchHostDeviceViewModel device)
        {
            ThreadPool.QueueUserWorkItem(s =>
            {
                // An infected player stays on the infected team, so no score changes; only their
                // flashing is turned off before the kill.
                TurnOffFlashing(device);
                KillPlayer(device);
                Thread.Sleep(InfectedRespawnTimeMilliseconds);
                RevivePlayerAsInfected(device);
            });
        }

        private void KillPlayer(MatchHostDeviceViewModel device)
        {
            _matchHostDeviceViewModelKillQueue.AddToQueue(device);
        }

        private void RevivePlayerAsInfected(MatchHostDeviceViewModel device)
        {
            lock (_playersToRevive)
            {
                _playersToRevive.Add(new PlayerToRevive(device));
            }

            // The device leaves the kill queue before joining the respawn queue, and a Respawn
            // flash is queued for its Zigbee address.
            _matchHostDeviceViewModelKillQueue.RemoveFromQueue(device);
            _matchHostDeviceViewModelRespawnQueue.AddToQueue(device);
            _serverFlashAndAcknowledgementSenderCollection.Add(device.ZigbeeAddress, ServerFlashType.Respawn);
        }

        public void PlayerServerRespawned(MatchHostDeviceViewModel hostDevice)
        {
            // Acknowledges a respawn by removing the device from the respawn queue and dropping
            // every pending request for it, which ends the timer's resends.
            _matchHostDeviceViewModelRespawnQueue.RemoveFromQueue(hostDevice);
            lock (_playersToRevive)
            {
                PlayerToRevive[] respawnPlayer = _playersToRevive.Where(x => x.HostDevice == hostDevice).ToArray();
                _playersToRevive.RemoveRange(respawnPlayer);
            }
        }

        private void StartReviveCheckTimer()
        {
            _reviveCheckTimer.Start();
        }

        private void StopReviveCheckTimer()
        {
            _reviveCheckTimer.Stop();
        }

        private void ReviveCheckTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            PlayerToRevive[] playersToRevive;

            lock (_playersToRevive)
            {
                // An entry sent at least 500 ms ago is due again; one sent 300 ms ago waits for a
                // later tick.
                playersToRevive = _playersToRevive.Where(x => (DateTime.Now - x.ReviveSentTime).TotalMilliseconds >= 500).ToArray();
                _playersToRevive.RemoveRange(playersToRevive);
            }

            // Each due entry is re-added with a fresh timestamp, so retries continue until
            // PlayerServerRespawned removes it.
            playersToRevive.ForEach(x => RevivePlayerAsInfected(x.HostDevice));
        }

        private void TurnOffFlashing(MatchHostDeviceViewModel device)
        {
            device.Flash(ServerFlashType.TurnOff, null);
        }

        public override void Reset()
        {
            base.Reset();
            // On the UI thread, the infected team is resolved again, all infected devices return
            // to the survivors, their health is reset and a new score counter is built from the
            // restored count.
            UiThread.Invoke(() =>
            {
                SetInfectedTeam();
                SurvivorsTeam.MatchHostDevices.AddRange(InfectedTeam.MatchHostDevices);
                InfectedTeam.MatchHostDevices.Clear();
                UpdateSurvivorPlayersHealth();
                CreateScoreViewModel();
            });
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The flash and acknowledgement senders are disposed after the base class.
            _serverFlashAndAcknowledgementSenderCollection.Dispose();
        }

        /// <summary>
        /// Pairs a device with the time its latest respawn request was sent, for the timer's 500 ms
        /// check.
        /// </summary>
        private class PlayerToRevive
        {
            public PlayerToRevive(MatchHostDeviceViewModel device)
            {
                ReviveSentTime = DateTime.Now;
                HostDevice = device;
            }

            public DateTime ReviveSentTime { get; private set; }
            public MatchHostDeviceViewModel HostDevice { get; private set; }
        }
    }
}
