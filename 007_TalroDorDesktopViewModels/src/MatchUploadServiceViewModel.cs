using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Interfaces;
using TalroDor.Common.Services;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using PelbeNo.Common;
using Match = TalroDor.Data.Match;
using MatchEventRespawn = TalroDor.Web.Data.Models.MatchEventRespawn;
// ReSharper disable FunctionNeverReturns

namespace TalroDor.Desktop.ViewModels
{
    public class MatchUploadServiceViewModel : BaseViewModel<MatchUploadServiceViewModel>
    {
        #region Members

        /// <summary>
        /// Matches waiting for the upload thread. The producers are the save event and the
        /// missed-match sweep after login, and the single background thread is the only consumer,
        /// so a concurrent queue is used instead of locking.
        /// </summary>
        private readonly ConcurrentQueue<Match> _matchesToUploadQueue = new ConcurrentQueue<Match>();
        /// <summary>
        /// Wakes the upload thread. The thread handles at most one match per wake and sets this
        /// again itself while the queue is not empty, so each enqueue only needs one Set.
        /// </summary>
        private readonly AutoResetEvent _uploadThreadAutoReset = new AutoResetEvent(false);
        private readonly ILicenseProvider _licenseProvider;
        private readonly object _startLock = new object();
        
        #endregion

        #region Constructors

        public MatchUploadServiceViewModel(int secondsToForceStart) 
            : this(secondsToForceStart,
            Container.GetObject<IWebApiService>(),
            Container.GetObject<IMatchService>(),
            Container.GetObject<IEmailService>(),
            Container.GetObject<ISystemInformationService>(),
            Container.GetObject<ILicenseProvider>())
        {
        }

        public MatchUploadServiceViewModel(int secondsToForceStart, IWebApiService webApiService, IMatchService matchService, IEmailService emailService, ISystemInformationService systemInformationService, ILicenseProvider licenseProvider)
        {
            WebApiService = webApiService;
            MatchService = matchService;
            EmailService = emailService;
            SystemInformationService = systemInformationService;
            _licenseProvider = licenseProvider;

            // When a match is completed and saved, if it was a ranked one, we need to upload it to the web
            MatchService.MatchSaved += MatchServiceOnMatchSaved;

            // If a successful login happens, we should push all unsent ranked matches with ranked players to the server
            WebApiService.SuccessfulLogin += OnSuccessfulLogin;

            // Post a thread to go and try to see if it can upload.  It may have missed the event while 
            // the app was starting up and the login wasn't made.
            ThreadPool.QueueUserWorkItem((p) =>
            {
                // Give it the requested number of seconds
                Thread.Sleep(secondsToForceStart * 1000);
                ForceStart();
            });
        }

        #endregion

        #region Properties

        protected IWebApiService WebApiService { get; set; }
        protected IMatchService MatchService { get; set; }
        protected IEmailService EmailService { get; set; }
        protected ISystemInformationService SystemInformationService { get; set; }
        protected bool ValidLogin { get; set; }

        /// <summary>
        /// Indicates that the thread (and associated variables) has been setup and the thread is running
        /// </summary>
        protected bool Started { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Will attempt to start the upload service, with or without a login if it hasn't already been started and thread is running.
        /// </summary>
        public void ForceStart()
        {
            // This check is outside the lock, so two callers can both reach the login. Only
            // OnSuccessfulLogin sets Started, after the web service reports a successful login.
            if (Started) return;

            lock (_startLock)
            {
                // Login into the web with the license key and a prompt for the username/password
                if (!WebApiService.HasLoginCredentials)
                {
                    // This is used when no credentials are stored yet. Otherwise the stored login
                    // is checked again. Either path is expected to raise SuccessfulLogin, which
                    // starts the upload thread.
                    var credentials = _licenseProvider.GetCredentials();
                    WebApiService.Login(credentials.Username, credentials.Password);
                }
                else
                {
                    WebApiService.VerifyLogin();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Setup the thread to upload matches to the server, top matches that 
        /// have been saved and the login was already successful, and queue any 
        /// matches that are waiting to be uploaded, but were missed.
        /// </summary>
        private void OnSuccessfulLogin(object sender, EventArgs e)
        {
            // Only need to start once.
            if (Started)
                return;

            // This is set before the thread starts, so a login that repeats or a save that comes
            // in at the same moment does not start a second thread.
            Started = true;

            // Use own thread
            var uploadThread = new Thread(UploadRankedMatchesThread)
            {
                IsBackground = true
            };
            uploadThread.Start();

            // After setting up the thread, Queue any up that were missed
            QueueAllMissedMatches();
        }

        /// <summary>
        /// Handle a ranked match that is now saved, and queue it up to be uploaded
        /// </summary>
        private void MatchServiceOnMatchSaved(Match match)
        {
            if (match == null)
                return;

            // Only matches the saving code has flagged as ready are queued. Matches marked as
            // uploaded are expected to be left out by GetNonUploadedRankedMatches.
            if (match.UploadState != MatchUploadedState.Complete)
                return;

            // Only queue it up if we have been started already - The thread will then pick it up.
            // If not started, it assumes that there was a login issue, and would be trying to start up again.
            // In this case, the call to QueueAllMissedMatches should catch the missed matches - Although this 
            // new one may be lost in the void - This really shouldn't happen.
            if (!Started)
                ForceStart();
            else
                QueueMissedMatch(match);
        }

        /// <summary>
        /// Clear the matches that needs uploaded and Queue up all the matches since
        /// we know we may have missed a lot, due the login taking place after data
        /// being generated.
        /// </summary>
        public void QueueAllMissedMatches()
        {
            var matches = MatchService.GetNonUploadedRankedMatches();
            foreach (var match in matches)
                QueueMissedMatch(match);
        }
        
        private void QueueMissedMatch(Match match)
        {
            // Don't add the match if it is already in the queue
            if (_matchesToUploadQueue.Any(m => m.Id == match.Id))
                return;

            _matchesToUploadQueue.Enqueue(match);
            _uploadThreadAutoReset.Set();
        }

        /// <summary>
        /// Upload the Ranked Matches to talroDor Web the next time there is a match
        /// </summary>
        private async void UploadRankedMatchesThread()
        {
            try
            {
                // The loop ends only when the view model is disposed. Dispose sets the event
                // before disposing it, so the waiting thread wakes up and sees Disposed.
                while (!Disposed && _uploadThreadAutoReset.WaitOne())
                {
                    // Upload the matches to the database in order the come in
                    if (_matchesToUploadQueue.TryDequeue(out var match) && match != null)
                    {
                        // Deathmatch and tournament results go through the ranked upload path.
                        // Every other type goes through the unranked path.
                        if (match.MatchType == MatchType.Ranked || match.MatchType == MatchType.Deathmatch || match.MatchType == MatchType.Tournament)
                        {
                            var rankedMatch = GenerateRankedMatch(match);

                            // Post a match upload
                            var success = rankedMatch == null || await WebApiService.PostMatchUpload(rankedMatch);

                            if (success)
                                MatchService.MarkMatchAsUploaded(match.Id);
                        }
                        else
                        {
                            var unrankedMatch = GenerateUnrankedMatch(match);

                            // If Unranked Match is null, we don't want to upload it to talroDor Web
                            if (unrankedMatch != null)
                            {
                                // Post an unranked match upload
                                var success = await WebApiService.PostUnrankedMatchUpload(unrankedMatch);

                                if (success)
                                    MatchService.MarkMatchAsUploaded(match.Id);
                            }
                        }
                    }

                    // Possibility that next threads comes in unaware after this, but that's okay.
                    // The next match that sets this will be after this function makes it to the waiting state.
                    if (_matchesToUploadQueue.Count > 0)
                        _uploadThreadAutoReset.Set();
                    else
                        _uploadThreadAutoReset.Reset();
                }
            }
            catch (Exception ex)
            {
                // Any exception ends this thread. Clearing Started lets a later successful login
                // or a later saved match, through ForceStart, start a new thread and queue the
                // missed matches again.
                EmailService.SendError("iCE App - UploadService()", _licenseProvider.GetCustomer().Name, ex);
                Started = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The lock and the Disposed check make a second Dispose call do nothing, so the
            // handles are detached and the event is disposed only once.
            lock (this)
            {
                if (Disposed) return;

                if (disposing)
                {
                    WebApiService.SuccessfulLogin -= OnSuccessfulLogin;
                    MatchService.MatchSaved -= MatchServiceOnMatchSaved;

                    if(_uploadThreadAutoReset != null)
                    {
                        _uploadThreadAutoReset.Set();
                        _uploadThreadAutoReset.Dispose();
                    }
                }

                base.Dispose(disposing);
            }
        }

        #endregion

        #region Private Methods

        // Helper method to generate a ranked match
        private Web.Data.Models.Match GenerateRankedMatch(Match match)
        {
            // The web model needs a session, a start time and a session date. If any one is
            // missing, no ranked upload is built.
            if (!match.FacilitySessionId.HasValue || !match.Started.HasValue || !match.FacilitySessionDateTime.HasValue)
                return null;

            // Duration is in seconds and MaxDuration is sent in ticks. For example, 600 s becomes
            // 6,000,000,000 ticks.
            var time = TimeSpan.FromSeconds(match.Duration);

            var rankedMatch = new Web.Data.Models.Match()
            {
                Id = match.Id,
                ActualDuration = match.ActualDuration,
                FacilitySessionId = match.FacilitySessionId.Value,
                StartDateTime = match.Started.Value.ToUniversalTime(),
                MaxDuration = time.Ticks,
                FriendlyFire = match.FriendlyFire,
                Name = match.Name,
                Type = match.MatchType,
                GameModeType = match.GameModeType,
                MatchTeams = new Collection<Web.Data.Models.MatchTeam>(),
                SessionDate = match.FacilitySessionDateTime.Value
            };

            var matchPlayers = new List<MatchPlayer>();

            foreach (var team in match.MatchTeams)
            {
                var matchTeam = new Web.Data.Models.MatchTeam
                {
                    Id = team.Id,
                    Name = team.Name,
                    TeamColorId = team.Color,
                    Winner = team.Winner,
                    MatchPlayers = new Collection<MatchPlayer>()
                };

                // Add the players to the team
                foreach (var matchHostDevice in team.MatchTeamRoles.SelectMany(x => x.MatchHostDevices))
                {
                    var matchPlayer = CreateMatchPlayer(matchHostDevice, team.Winner);

                    if (matchPlayer == null)
                        continue;

                    CreatePlayerDevices(matchPlayer, matchHostDevice);

                    matchTeam.MatchPlayers.Add(matchPlayer);
                    matchPlayers.Add(matchPlayer);
                }

                // Only add the team if it has players
                if (matchTeam.MatchPlayers.Any())
                    rankedMatch.MatchTeams.Add(matchTeam);
            }
            
            // Events are built after every team has been walked, because a shot's shooter can be
            // on a different team. matchPlayers has to hold every ranked player before the shooter
            // ids can be resolved.
            CreateMatchEvents(match.MatchEvents.OfType<IMatchEvent>().ToList(), matchPlayers, match.MatchTeams.SelectMany(x => x.MatchTeamRoles.SelectMany(r => r.MatchHostDevices)).ToList());

            return rankedMatch;
        }

        // Helper method to generate a unranked match
        private UnrankedMatch GenerateUnrankedMatch(Match match)
        {
            if (!match.Started.HasValue)
                return null;

            var unrankedMatch = new UnrankedMatch
            {
                Id = match.Id,
                StartDateTime = match.Started.Value.ToUniversalTime(),
                EndDateTime = match.Started.Value.ToUniversalTime() + new TimeSpan(match.ActualDuration),
                FriendlyFire = match.FriendlyFire,
                Type = match.MatchType,
                GameModeType = match.GameModeType,
                FacilityId = _licenseProvider.GetCustomer().FacilityId,
                FacilityComputerId = _licenseProvider.GetComputerSettings()?.Id,
                UnrankedSessionId = match.FacilitySessionId,
                UnrankedMatchTeams = new Collection<UnrankedMatchTeam>()
            };

            var matchEventSummary = new MatchEventSummary(match, "");
            var unrankedMatchPlayers = new List<UnrankedMatchPlayer>();

            foreach (var team in match.MatchTeams)
            {
                var unrankedMatchTeam = new UnrankedMatchTeam
                {
                    Id = team.Id,
                    Name = team.Name,
                    TeamColorId = team.Color,
                    Winner = team.Winner,
                    UnrankedMatchPlayers = new Collection<UnrankedMatchPlayer>()
                };

                // Add the players to the team
                foreach (var matchHostDevice in team.MatchTeamRoles.SelectMany(x => x.MatchHostDevices))
                {
                    // This finds the summary for this host device by Id across all team summaries.
                    // It is null if the device has no summary, and then the player is skipped.
                    var playerSummary = matchEventSummary.TeamSummaries.Select(t => t.PlayerSummaries.FirstOrDefault(p => p.Id == matchHostDevice.Id)).FirstOrDefault(x => x != null);

                    var unrankedMatchPlayer = CreateUnrankedMatchPlayer(matchHostDevice, playerSummary);

                    if (unrankedMatchPlayer == null)
                        continue;

                    unrankedMatchTeam.UnrankedMatchPlayers.Add(unrankedMatchPlayer);
                    unrankedMatchPlayers.Add(unrankedMatchPlayer);
                }

                // Only add the team if it has players
                if (unrankedMatchTeam.UnrankedMatchPlayers.Any())
                    unrankedMatch.UnrankedMatchTeams.Add(unrankedMatchTeam);
            }

            return unrankedMatch;
        }

        // Helper method to generate a match player
        private MatchPlayer CreateMatchPlayer(MatchHostDevice matchHostDevice, bool winner)
        {
            // Only devices with a ranked player become ranked players. Their events are later
            // treated as equipment events.
            if (!matchHostDevice.RankedPlayerId.HasValue)
                return null;

            var matchPlayer = new MatchPlayer
            {
                Id = Guid.NewGuid(),
                PlayerId = matchHostDevice.RankedPlayerId.Value,
                RespawnTime = matchHostDevice.MatchTeamRole.AutoRespawnDuration,
                StartingHealth = matchHostDevice.MatchTeamRole.Health,
                MaximumHeartRate = matchHostDevice.MaximumHeartRate,
                MinimumHeartRate = matchHostDevice.MinimumHeartRate,
                AverageHeartRate = matchHostDevice.AverageHeartRate,
                RoleType = matchHostDevice.MatchTeamRole.RoleType,
                Winner = winner,
                MatchPlayerDevices = new Collection<MatchPlayerDevice>(),
                MatchEvents = new Collection<Web.Data.Models.MatchEvent>(),
                DifficultyFlag = matchHostDevice.DifficultyFlag,
                IsMember = matchHostDevice.IsMember
            };
            return matchPlayer;
        }

        // Helper method to generate an unranked match player
        private UnrankedMatchPlayer CreateUnrankedMatchPlayer(MatchHostDevice matchHostDevice, PlayerSummary playerSummary)
        {
            // These device types are never sent as unranked players, and neither are devices that
            // have no summary.
            if (playerSummary == null || matchHostDevice.DeviceType == DeviceType.Aegis || matchHostDevice.DeviceType == DeviceType.BLE_Glasses_Plus ||
                    matchHostDevice.DeviceType == DeviceType.BLE_Stripe_Plus || matchHostDevice.DeviceType == DeviceType.BLE_Trooper_Helmet_Plus ||
                    matchHostDevice.DeviceType == DeviceType.BLE_Vest_Plus || matchHostDevice.DeviceType == DeviceType.BLE_Cannon ||
                    matchHostDevice.DeviceType == DeviceType.BLE_Holster_Plus || matchHostDevice.DeviceType == DeviceType.BLE_Grenade || 
                    matchHostDevice.DeviceType == DeviceType.BLE_Blade_Plus_Left)
                return null;

            var matchPlayer = new UnrankedMatchPlayer
            {
                Id = Guid.NewGuid(),
                HostDeviceAddress = matchHostDevice.ZigbeeAddress,
                HostDeviceType = matchHostDevice.DeviceType,
                Username = matchHostDevice.PlayerName,
                GroupName = string.Empty,
                StartingHealth = matchHostDevice.MatchTeamRole.Health,
                RoleType = matchHostDevice.MatchTeamRole.RoleType,
                Kills = playerSummary.Kills,
                Deaths = playerSummary.Deaths,
                ShotsFired = playerSummary.Fired,
                Score = playerSummary.Score,
                LargestKillStreak = playerSummary.LargestKillStreak,
                ShotsHit = playerSummary.Hit,
                TopPlayerFinish = playerSummary.IsMostValuablePlayer
            };
            return matchPlayer;
        }

        // Helper method to create player devices
        private void CreatePlayerDevices(MatchPlayer matchPlayer, MatchHostDevice matchHostDevice)
        {
            if (matchHostDevice.DeviceType == DeviceType.Launcher || matchHostDevice.DeviceType == DeviceType.BLE_Launcher_Plus)
            {
                // Get the sum of the shot counts from the slave devices
                var totalShots = (short)matchHostDevice.MatchSlaveDevices.Sum(x => Math.Max(0, (int)x.ShotCount));

                var matchPlayerDevice = new MatchPlayerDevice
                {
                    DeviceType = matchHostDevice.DeviceType,
                    Id = matchHostDevice.Id,
                    ShotsFired = totalShots
                };
                matchPlayer.MatchPlayerDevices.Add(matchPlayerDevice);
            }
            else
            {
                foreach (var matchSlaveDevice in matchHostDevice.MatchSlaveDevices)
                {
                    var matchPlayerDevice = new MatchPlayerDevice
                    {
                        DeviceType = matchSlaveDevice.DeviceType,
                        Id = matchSlaveDevice.Id,
                        ShotsFired = matchSlaveDevice.ShotCount
                    };
                    matchPlayer.MatchPlayerDevices.Add(matchPlayerDevice);
                }
            }
        }

        // Helper method to create match events
        private void CreateMatchEvents(IList<IMatchEvent> matchEvents, IList<MatchPlayer> matchPlayers, IList<MatchHostDevice> hostDevices)
        {
            foreach (var matchPlayer in matchPlayers)
            {
                // First() throws if no host device matches. Every MatchPlayer here came from a
                // host device with this RankedPlayerId, so a match always exists. If two devices
                // share a player id, the first one wins.
                var hostDevice = hostDevices.First(x => x.RankedPlayerId == matchPlayer.PlayerId);

                var hostMatchEvents = matchEvents.Where(x => x.MatchHostDeviceId == hostDevice.Id).ToArray();

                foreach (var matchEvent in hostMatchEvents)
                {
                    var webMatchEvent = CreateMatchEvent(matchEvent, matchPlayers, hostDevices);

                    if (webMatchEvent == null)
                        continue;

                    matchPlayer.MatchEvents.Add(webMatchEvent);
                }

                // Remove the host match events so that when we are looking for equipement events later, we don't get the host match events
                matchEvents.RemoveRange(hostMatchEvents);
            }

            // CreateMatchEvents for monitors
            CreateEquipmentMatchEvents(matchEvents, matchPlayers, hostDevices);
        }

        // Helper method to create match event
        private Web.Data.Models.MatchEvent CreateMatchEvent(IMatchEvent matchEvent, IList<MatchPlayer> matchPlayers, IList<MatchHostDevice> hostDevices)
        {
            // Hit, force hit
            Web.Data.Models.MatchEvent webMatchEvent = null;

            // Each check below overwrites the result of the one before. If an event matches more
            // than one interface, the last matching block wins.
            if (matchEvent is IMatchEventForcedDamage forcedDamage)
            {
                webMatchEvent = new MatchEventHit
                {
                    AmountHit = (int)forcedDamage.AmountDamaged,
                    WasKilled = forcedDamage.WasKilled,
                    ShooterDeviceType = DeviceType.ForcedEvent
                };
            }

            // Heal, force hit
            if (matchEvent is IMatchEventForcedHealed forcedHealed)
            {
                webMatchEvent = new MatchEventHit
                {
                    AmountHit = -forcedHealed.AmountHealed,
                    ShooterDeviceType = DeviceType.ForcedEvent
                };
            }

            // Killed, force killed
            if (matchEvent is IMatchEventForcedKilled forcedKilled)
            {
                webMatchEvent = new MatchEventHit
                {
                    AmountHit = (int)forcedKilled.HealthBeforeDeath,
                    WasKilled = true,
                    ShooterDeviceType = DeviceType.ForcedEvent
                };
            }

            // Heal
            if (matchEvent is IMatchEventHealed healed)
            {
                webMatchEvent = new MatchEventHit
                {
                    AmountHit = -healed.AmountHealed
                };
            }

            // Killed
            if (matchEvent is IMatchEventKilled killed)
            {
                webMatchEvent = new MatchEventHit
                {
                    AmountHit = (int)killed.HealthBeforeDeath,
                    WasKilled = true,
                    ShooterDeviceType = killed.ShooterDeviceType,
                    ShooterMatchPlayerId = GetMatchPlayerId(killed.ShooterMatchHostDeviceId, matchPlayers, hostDevices),
                    HitLocation = killed.HitLocation
                };
            }

            // Shot
            if (matchEvent is IMatchEventShot shot)
            {
                webMatchEvent = new MatchEventHit
                {
                    AmountHit = (int)shot.AmountDamaged,
                    ShooterDeviceType = shot.ShooterDeviceType,
                    ShooterMatchPlayerId = GetMatchPlayerId(shot.ShooterMatchHostDeviceId, matchPlayers, hostDevices),
                    HitLocation = shot.HitLocation
                };
            }

            // Forced Respawn
            if (matchEvent is IMatchEventForcedRespawn)
            {
                webMatchEvent = new MatchEventRespawn
                {
                    CauseType = MatchEventRespawnCauseType.Forced
                };
            }

            // Respawn
            if (matchEvent is IMatchEventRespawn)
            {
                webMatchEvent = new MatchEventRespawn
                {
                    CauseType = MatchEventRespawnCauseType.Auto
                };
            }

            if (webMatchEvent != null)
            {
                webMatchEvent.Id = matchEvent.Id;
                // Fractional seconds are cut off. For example, 12.9 becomes 12.
                webMatchEvent.SecondsFromStart = (int)matchEvent.SecondsFromStart;
            }

            return webMatchEvent;
        }

        // Helper method to create equipment match events
        private void CreateEquipmentMatchEvents(IList<IMatchEvent> matchEvents, IList<MatchPlayer> matchPlayers, IList<MatchHostDevice> hostDevices)
        {
            foreach (var matchEvent in matchEvents)
            {
                Web.Data.Models.MatchEvent webMatchEvent = null;
                MatchPlayer matchPlayer = null;

                if (matchEvent is IMatchEventHealed healed)
                {
                    webMatchEvent = new MatchEventHitEquipment
                    {
                        AmountHit = -healed.AmountHealed,
                        ShooterDeviceType = healed.ShooterDeviceType,
                        EquipmentDeviceType = GetMatchHostDeviceType(matchEvent.MatchHostDeviceId, hostDevices),
                        HitLocation = healed.HitLocation,
                        WasKilled = false
                    };
                    matchPlayer = GetMatchPlayer(healed.ShooterMatchHostDeviceId, matchPlayers, hostDevices);
                }

                if (matchEvent is IMatchEventKilled killed)
                {
                    webMatchEvent = new MatchEventHitEquipment
                    {
                        AmountHit = (int)killed.HealthBeforeDeath,
                        ShooterDeviceType = killed.ShooterDeviceType,
                        EquipmentDeviceType = GetMatchHostDeviceType(matchEvent.MatchHostDeviceId, hostDevices),
                        HitLocation = killed.HitLocation,
                        WasKilled = true
                    };
                    matchPlayer = GetMatchPlayer(killed.ShooterMatchHostDeviceId, matchPlayers, hostDevices);
                }

                if (matchEvent is IMatchEventShot shot)
                {
                    webMatchEvent = new MatchEventHitEquipment
                    {
                        AmountHit = (int)shot.AmountDamaged,
                        ShooterDeviceType = shot.ShooterDeviceType,
                        EquipmentDeviceType = GetMatchHostDeviceType(matchEvent.MatchHostDeviceId, hostDevices),
                        HitLocation = shot.HitLocation,
                        WasKilled = false
                    };
                    matchPlayer = GetMatchPlayer(shot.ShooterMatchHostDeviceId, matchPlayers, hostDevices);
                }

                // Equipment events are only kept when the shooter is a ranked player, because they
                // are stored on that shooter's event list.
                if (webMatchEvent != null && matchPlayer != null)
                {
                    webMatchEvent.Id = matchEvent.Id;
                    webMatchEvent.SecondsFromStart = (int)matchEvent.SecondsFromStart;

                    matchPlayer.MatchEvents.Add(webMatchEvent);
                }
            }
        }

        // Helper method get match host device type
        private static DeviceType GetMatchHostDeviceType(Guid hostDeviceId, IEnumerable<MatchHostDevice> hostDevices)
        {
            var host = hostDevices.FirstOrDefault(x => x.Id == hostDeviceId);
            // An unknown device gives Invalid instead of throwing.
            return host?.DeviceType ?? DeviceType.Invalid;
        }

        // Helper method get match player id
        private static int? GetMatchPlayerId(Guid? hostAddressId, IEnumerable<MatchPlayer> matchPlayers, IEnumerable<MatchHostDevice> hostDevices)
        {
            if (!hostAddressId.HasValue)
                return null;
            var player = GetMatchPlayer(hostAddressId, matchPlayers, hostDevices);
            return player?.PlayerId;
        }

        // Helper method get match player
        private static MatchPlayer GetMatchPlayer(Guid? hostAddressId, IEnumerable<MatchPlayer> matchPlayers, IEnumerable<MatchHostDevice> hostDevices)
        {
            if (!hostAddressId.HasValue)
                return null;

            // Find corresponding match host device
            var shooterHostDevice = hostDevices.First(x => x.Id == hostAddressId);

            if (!shooterHostDevice.RankedPlayerId.HasValue)
                return null;

            // Find corresponding match player to
            var webMatchPlayer = matchPlayers.FirstOrDefault(x => x.PlayerId == shooterHostDevice.RankedPlayerId);

            return webMatchPlayer;
        }
        #endregion
    }
}
