/*
 * Uploads ranked matches to a web API in the background once a login succeeds, converting each
 * stored match into the web model first. Saved matches and matches not yet uploaded go into a
 * queue, and a background loop takes them off one at a time. Each match is rebuilt as teams,
 * players, devices and events, posted, and marked as uploaded if the post succeeds. Start-up is
 * driven by the login event: a delayed ForceStart or a saved match triggers a login, and only
 * OnSuccessfulLogin sets Started and starts the upload thread. Started, the queue and the wait
 * handle are shared by the event handlers and that thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using TalroDor.Common.Services;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Data.Services;
using TalroDor.Common.Interfaces;
using IMatchEvent = TalroDor.Common.Interfaces.IMatchEvent;
using IMatch = TalroDor.Data.Interfaces.IMatch;

namespace TalroDor.Windows.ViewModels
{
    public class MatchUploadServiceViewModel : BaseViewModel<MatchUploadServiceViewModel>
    {
        /// <summary>
        /// Holds the matches waiting to be uploaded. QueueMissedMatch skips any match whose Id is
        /// already here, and UploadThread removes one match each time it wakes.
        /// </summary>
        private readonly ConcurrentQueue<IMatch> _matchesToUploadQueue = new ConcurrentQueue<IMatch>();
        /// <summary>
        /// Wakes the upload loop. It is set on every enqueue, set again after a pass while items
        /// remain, and set by Dispose so that a blocked wait can return.
        /// </summary>
        private readonly AutoResetEvent _uploadThreadAutoReset = new AutoResetEvent(false);
        /// <summary>
        /// Makes ForceStart run its login attempts one after another when it is called from the
        /// timer, from saved-match events or from outside.
        /// </summary>
        private readonly object _startLock = new object();
        private readonly ILicenseProvider _licenseProvider;

        /// <summary>
        /// Gets each dependency from Container and passes them to the main constructor.
        /// </summary>
        public MatchUploadServiceViewModel(int secondsToForceStart)
            : this(secondsToForceStart, 
                   Container.GetObject<IWebApiService>(),
                   Container.GetObject<IMatchService>(),
                   Container.GetObject<IEmailService>(),
                   Container.GetObject<ISystemInformationService>(),
                   Container.GetObject<ILicenseProvider>())
        {
        }

        /// <summary>
        /// Subscribes to match saves and to successful logins, then schedules a forced start, so
        /// uploading can begin even if no match is saved.
        /// </summary>
        public MatchUploadServiceViewModel(int secondsToForceStart, IWebApiService webApiService, IMatchService matchService, IEmailService emailService, ISystemInformationService systemInformationService, ILicenseProvider licenseProvider)
        {
            WebApiService = webApiService;
            MatchService = matchService;
            EmailService = emailService;
            SystemInformationService = systemInformationService;
            _licenseProvider = licenseProvider;

            MatchService.MatchSaved += MatchServiceOnMatchSaved;
            WebApiService.SuccessfulLogin += OnSuccessfulLogin;

            // Waits on a pool thread so the constructor returns at once. For example, 30 seconds
            // sleeps for 30000 ms and then calls ForceStart.
            ThreadPool.QueueUserWorkItem(p =>
                                         {
                                             Thread.Sleep(secondsToForceStart * 1000);
                                             ForceStart();
                                         });
        }

        protected IWebApiService WebApiService { get; set; }
        protected IMatchService MatchService { get; set; }
        protected IEmailService EmailService { get; set; }
        protected ISystemInformationService SystemInformationService { get; set; }
        protected bool ValidLogin { get; set; }
        /// <summary>
        /// OnSuccessfulLogin sets this on the first login and the upload loop's catch clears it, so
        /// a later login can start a new loop.
        /// </summary>
        protected bool Started { get; set; }

        /// <summary>
        /// Does not set Started itself. It only triggers a login, and uploading begins when
        /// WebApiService raises SuccessfulLogin. Once Started is true, calls return at once.
        /// </summary>
        public void ForceStart()
        {
            if (Started)
            {
                return;
            }

            lock (_startLock)
            {
                // Without stored credentials it logs in with the license's username and password.
                // Otherwise it only verifies the existing login.
                if (!WebApiService.HasLoginCredentials)
                {
                    var license = _licenseProvider.GetCredentials();
                    WebApiService.Login(license.Username, license.Password);
                }
                else
                {
                    WebApiService.VerifyLogin();
                }
            }
        }

        /// <summary>
        /// Runs on every successful login, but only the first one while Started is false starts the
        /// upload thread and the backlog scan.
        /// </summary>
        private void OnSuccessfulLogin(object sender, EventArgs e)
        {
            if (Started)
            {
                return;
            }

            // Started is set before the thread starts so a repeated login event returns early and
            // does not start a second loop.
            Started = true;
            // Background thread, so it does not keep the process alive when the app exits.
            new Thread(UploadThread) { IsBackground = true }.Start();
            // Queued after the thread is running. Each enqueue sets the wait handle, so the loop
            // picks up the backlog right away.
            QueueAllMissedMatches();
        }

        private void MatchServiceOnMatchSaved(IMatch match)
        {
            // Only non-null, not yet uploaded matches of the three ranked types go on. Every other
            // match type is ignored.
            if (match == null || match.Uploaded || (match.MatchType != MatchType.Ranked && match.MatchType != MatchType.Ranked_Promotion && match.MatchType != MatchType.Ranked_Promotion_PromotionTest))
            {
                return;
            }

            // Before start-up, a saved ranked match triggers a login instead of being queued. It
            // gets queued later through QueueAllMissedMatches when the login succeeds.
            if (Started)
            {
                QueueMissedMatch(match);
            }
            else
            {
                ForceStart();
            }
        }

        /// <summary>
        /// Re-queues everything the match service reports as not uploaded. Duplicates already in
        /// the queue are skipped by Id.
        /// </summary>
        public void QueueAllMissedMatches()
        {
            var matches = MatchService.GetNonUploadedRankedMatches();
            foreach (var match in matches)
            {
                QueueMissedMatch(match);
            }
        }

        private void QueueMissedMatch(IMatch match)
        {
            // Scans the whole queue on each call, so checking for a duplicate costs time in
            // proportion to the queue length.
            if (_matchesToUploadQueue.Any(m => m.Id == match.Id))
            {
                return;
            }

            _matchesToUploadQueue.Enqueue(match);
            _uploadThreadAutoReset.Set();
        }

        /// <summary>
        /// Loops until disposed. Each wake handles at most one match: convert it, post it, then
        /// mark it uploaded on success. Any exception ends the loop, reports the error and clears
        /// Started.
        /// </summary>
        private async void UploadThread()
        {
            try
            {
                // Disposed is checked before each wait. Dispose sets the handle, so a blocked
                // WaitOne returns and the next check ends the loop.
                while (!Disposed && _uploadThreadAutoReset.WaitOne())
                {
                    //Get match from Q
                    IMatch match;
                    // A failed dequeue or a null entry skips straight to re-arming the wait
                    // handle.
                    if (_matchesToUploadQueue.TryDequeue(out match) && match != null)
                    {
                        //Generate RankedMatch
                        var rankedMatch = GenerateRankedMatch(match);
                        // A match missing session or start data is dropped from the queue without
                        // being marked. It stays unuploaded in the store and is queued again after
                        // a later login.
                        if (rankedMatch == null)
                        {
                            continue;
                        }

                        //Upload RankedMatch
                        var uploaded = await WebApiService.PostMatchUpload(rankedMatch);

                        // A failed post is not re-queued. The match stays unmarked until
                        // QueueAllMissedMatches runs again.
                        if (uploaded)
                        {
                            MatchService.MarkMatchAsUploaded(match.Id);
                        }
                    }

                    //Set Reset Event
                    if (_matchesToUploadQueue.Count > 0)
                    {
                        _uploadThreadAutoReset.Set();
                    }
                    else
                    {
                        _uploadThreadAutoReset.Reset();
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the failure with the licensed customer's name. Clearing Started lets the
                // next successful login start a new upload thread.
                EmailService.SendError("iCE App - UploadService()", _licenseProvider.GetCustomer().Name, ex);
                Started = false;
            }
        }

        /// <summary>
        /// Runs only once: the Disposed check inside lock(this) makes later calls return without
        /// doing anything.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    // Unsubscribes first so that no new matches are queued and no new thread is
                    // started while tearing down.
                    WebApiService.SuccessfulLogin -= OnSuccessfulLogin;
                    MatchService.MatchSaved -= MatchServiceOnMatchSaved;
                    if (_uploadThreadAutoReset != null)
                    {
                        // Sets the handle before disposing it to release the upload loop if it is
                        // waiting.
                        _uploadThreadAutoReset.Set();
                        _uploadThreadAutoReset.Dispose();
                    }
                }

                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Returns null unless session id, start time and session date all have values. Builds the
        /// web match with its teams and their ranked players, then attaches events to those
        /// players.
        /// </summary>
        private Match GenerateRankedMatch(IMatch match)
        {
            if (match.FacilitySessionId == null
                || match.Started == null
                || match.FacilitySessionDateTime == null)
            {
                return null;
            }

            // StartDateTime is converted to UTC, while SessionDate is copied as it is.
            var rankedMatch = new Match
                              {
                                  Id = match.Id, 
                                  ActualDuration = match.ActualDuration,
                                  FacilitySessionId = match.FacilitySessionId.Value,
                                  StartDateTime = match.Started.Value.ToUniversalTime(),
                                  MaxDuration = match.Duration,
                                  FriendlyFire = match.FriendlyFire,
                                  Name = match.Name,
                                  Type = match.MatchType,
                                  GameModeType = match.GameModeType,
                                  MatchTeams = new Collection<MatchTeam>(),
                                  SessionDate = match.FacilitySessionDateTime.Value
                              };
            // A flat list of all ranked players across all teams, used later to match events to
            // players.
            var matchPlayers = new List<MatchPlayer>();
            foreach (var matchTeam in match.MatchTeams)
            {
                var rankedMatchTeam = new MatchTeam
                                      {
                                          Id = matchTeam.Id,
                                          Name = matchTeam.Name,
                                          TeamColorId = matchTeam.Color,
                                          Winner = matchTeam.Winner,
                                          MatchPlayers = new Collection<MatchPlayer>()
                                      };
                // Each host device with a ranked player id becomes one player. Devices without one
                // are skipped but keep their events.
                foreach (var matchHostDevice in matchTeam.MatchHostDevices)
                {
                    var rankedMatchPlayer = CreateMatchPlayer(matchHostDevice, matchTeam.Winner);
                    if (rankedMatchPlayer == null) continue;

                    CreatePlayerDevices(rankedMatchPlayer, matchHostDevice);

                    rankedMatchTeam.MatchPlayers.Add(rankedMatchPlayer);
                    matchPlayers.Add(rankedMatchPlayer);
                }

                // Teams with no ranked players are left out of the uploaded match.
                if (rankedMatchTeam.MatchPlayers.Any())
                {
                    rankedMatch.MatchTeams.Add(rankedMatchTeam);
                }
            }

            // Passes a copy of the events, made by ToList, so removing entries later does not
            // change the source match. It also passes host devices from every team, so shooters
            // without a ranked player can still be looked up.
            CreateMatchEvents(match.MatchEvents.ToList(), matchPlayers, match.MatchTeams.SelectMany(x => x.MatchHostDevices).ToList());

            return rankedMatch;
        }

        /// <summary>
        /// Returns null for host devices without a ranked player id. Otherwise it makes a player
        /// record with a new Guid for each conversion and copies the device's respawn, health and
        /// heart-rate statistics.
        /// </summary>
        private MatchPlayer CreateMatchPlayer(IMatchHostDevice matchHostDevice, bool winner)
        {
            if (matchHostDevice.RankedPlayerId == null)
            {
                return null;
            }

            var matchPlayer = new MatchPlayer
                              {
                                  Id = Guid.NewGuid(),
                                  PlayerId = matchHostDevice.RankedPlayerId.Value,
                                  RespawnTime = matchHostDevice.RespawnTime,
                                  StartingHealth = matchHostDevice.RespawnHealth,
                                  MaximumHeartRate = matchHostDevice.MaximumHeartRate,
                                  MinimumHeartRate = matchHostDevice.MinimumHeartRate,
                                  AverageHeartRate = matchHostDevice.AverageHeartRate,
                                  RoleType = matchHostDevice.RoleType,
                                  Winner = winner,
                                  MatchPlayerDevices = new Collection<MatchPlayerDevice>(),
                                  MatchEvents = new Collection<MatchEvent>(),
                                  DifficultyFlag = matchHostDevice.DifficultyFlag
                              };

            return matchPlayer;
        }

        /// <summary>
        /// A vest host device becomes a single device record with its slave devices' shots summed.
        /// Any other host device yields one record for each slave device, with that device's own
        /// shot count.
        /// </summary>
        private void CreatePlayerDevices(MatchPlayer matchPlayer, IMatchHostDevice matchHostDevice)
        {
            if (matchHostDevice.DeviceType == DeviceType.Vest)
            {
                // Negative counts count as zero. For example, slave counts 5, -1 and 3 give 5 + 0
                // + 3 = 8, and the sum is cast to short.
                var shotCount = (short)matchHostDevice.MatchSlaveDevices.Sum(x => Math.Max(0, (int)x.ShotCount));
                var vestMatchPlayerDevice = new MatchPlayerDevice
                                            {
                                                DeviceType = matchHostDevice.DeviceType,
                                                Id = matchHostDevice.Id,
                                                ShotsFired = shotCount
                                            };
                matchPlayer.MatchPlayerDevices.Add(vestMatchPlayerDevice);
                return;
            }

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

        /// <summary>
        /// For each player, finds its host device by ranked player id and converts the events
        /// raised by that device. It removes them from the working list and passes what is left to
        /// CreateEquipmentMatchEvents.
        /// </summary>
        private void CreateMatchEvents(IList<IMatchEvent> matchEvents, IList<MatchPlayer> matchPlayers, IList<IMatchHostDevice> hostDevices)
        {
            foreach (var matchPlayer in matchPlayers)
            {
                IMatchEvent[] playerMatchEvents;
                {
                    // Players only come from host devices with a ranked player id, so this lookup
                    // finds a device for each of them.
                    var hostDevice = hostDevices.First(x => x.RankedPlayerId == matchPlayer.PlayerId);
                    playerMatchEvents = matchEvents.Where(x => x.MatchHostDeviceId == hostDevice.Id).ToArray();
                }

                foreach (var playerMatchEvent in playerMatchEvents)
                {
                    var rankedMatchEvent = CreateMatchEvent(playerMatchEvent, matchPlayers, hostDevices);
                    if (rankedMatchEvent != null)
                    {
                        matchPlayer.MatchEvents.Add(rankedMatchEvent);
                    }
                }
                // What remains after all players are done are events on devices with no ranked
                // player, which the equipment pass handles.
                matchEvents.RemoveRange(playerMatchEvents);
            }

            CreateEquipmentMatchEvents(matchEvents, matchPlayers, hostDevices);
        }

        /// <summary>
        /// Tests the event against each event interface in turn, and each match overwrites the
        /// result. If an event implements several interfaces, the last matching check wins.
        /// Unrecognised events return null and the caller drops them.
        /// </summary>
        private MatchEvent CreateMatchEvent(IMatchEvent matchEvent, IList<MatchPlayer> matchPlayers, IList<IMatchHostDevice> hostDevices)
        {
            MatchEvent matchEventResult = null;
            var forcedDamageMatchEvent = matchEvent as IMatchEventForcedDamage;
            if (forcedDamageMatchEvent != null)
            {
                // Forced damage, forced heal and forced kill have no shooter, so the shooter
                // device type is Unknown and no shooter player is set.
                matchEventResult = new MatchEventHit
                {
                    AmountHit = (int)forcedDamageMatchEvent.AmountDamaged,
                    WasKilled = forcedDamageMatchEvent.WasKilled,
                    ShooterDeviceType = DeviceType.Unknown
                };
            }

            var forcedHealedMatchEvent = matchEvent as IMatchEventForcedHealed;
            if (forcedHealedMatchEvent != null)
            {
                matchEventResult = new MatchEventHit
                {
                    AmountHit = -forcedHealedMatchEvent.AmountHealed,
                    ShooterDeviceType = DeviceType.Unknown
                };
            }

            var forcedKilledMatchEvent = matchEvent as IMatchEventForcedKilled;
            if (forcedKilledMatchEvent != null)
            {
                matchEventResult = new MatchEventHit
                {
                    AmountHit = (int)forcedKilledMatchEvent.HealthBeforeDeath,
                    WasKilled = true,
                    ShooterDeviceType = DeviceType.Unknown
                };
            }

            var healedMatchEvent = matchEvent as IMatchEventHealed;
            if (healedMatchEvent != null)
            {
                // A plain heal sets no shooter device type, shooter or hit location.
                matchEventResult = new MatchEventHit
                                 {
                                     AmountHit = -healedMatchEvent.AmountHealed
                                 };
            }

            var killedMatchEvent = matchEvent as IMatchEventKilled;
            if (killedMatchEvent != null)
            {
                matchEventResult = new MatchEventHit
                                 {
                                     AmountHit = (int)killedMatchEvent.HealthBeforeDeath,
                                     WasKilled = true,
                                     ShooterDeviceType = (DeviceType)killedMatchEvent.ShooterDeviceType,
                                     ShooterMatchPlayerId = GetMatchPlayerId(killedMatchEvent.ShooterMatchHostDeviceId.GetValueOrDefault(), matchPlayers, hostDevices),
                                     HitLocation = (DeviceHitLocation)killedMatchEvent.HitLocation
                                 };
            }

            var shotMatchEvent = matchEvent as IMatchEventShot;
            if (shotMatchEvent != null)
            {
                matchEventResult = new MatchEventHit
                                 {
                                     AmountHit = (int) shotMatchEvent.AmountDamaged,
                                     ShooterDeviceType = (DeviceType) shotMatchEvent.ShooterDeviceType,
                                     ShooterMatchPlayerId = GetMatchPlayerId(shotMatchEvent.ShooterMatchHostDeviceId.GetValueOrDefault(), matchPlayers, hostDevices),
                                     HitLocation = (DeviceHitLocation) shotMatchEvent.HitLocation
                                 };
            }
            
            // Respawns carry no amount: a forced respawn is recorded as Forced and a normal one as
            // Expired.
            var forcedRespawnMatchEvent = matchEvent as IMatchEventForcedRespawn;
            if (forcedRespawnMatchEvent != null)
            {
                matchEventResult = new MatchEventRespawn
                {
                    CauseType = MatchEventRespawnCauseType.Forced
                };
            }

            var respawnMatchEvent = matchEvent as IMatchEventRespawn;
            if (respawnMatchEvent != null)
            {
                matchEventResult = new MatchEventRespawn
                {
                    CauseType = MatchEventRespawnCauseType.Expired
                };
            }

            // The id and time offset are copied from the source event, with the offset cast to
            // int.
            if (matchEventResult != null)
            {
                matchEventResult.Id = matchEvent.Id;
                matchEventResult.SecondsFromStart = (int) matchEvent.SecondsFromStart;
            }

            return matchEventResult;
        }

        /// <summary>
        /// Credits heal, kill and shot events on equipment without a ranked player to the shooting
        /// player. Each event records the struck equipment's device type. Events whose shooter has
        /// no ranked player in this upload are dropped.
        /// </summary>
        private void CreateEquipmentMatchEvents(IList<IMatchEvent> matchEvents, IList<MatchPlayer> matchPlayers, IList<IMatchHostDevice> hostDevices)
        {
            foreach (var matchEvent in matchEvents)
            {
                MatchEventHitEquipment matchEventResult = null;
                MatchPlayer matchPlayer = null;

                var healedMatchEvent = matchEvent as IMatchEventHealed;
                if (healedMatchEvent != null)
                {
                    matchEventResult = new MatchEventHitEquipment{AmountHit = -healedMatchEvent.AmountHealed, ShooterDeviceType = healedMatchEvent.ShooterDeviceType, EquipmentDeviceType = GetMatchHostDeviceType(matchEvent.MatchHostDeviceId,hostDevices), HitLocation = (DeviceHitLocation)healedMatchEvent.HitLocation, WasKilled = false};
                    matchPlayer = GetMatchPlayer(healedMatchEvent.ShooterMatchHostDeviceId, matchPlayers,hostDevices);
                }

                var killedMatchEvent = matchEvent as IMatchEventKilled;
                if (killedMatchEvent != null)
                {
                    matchEventResult = new MatchEventHitEquipment { AmountHit = (int)killedMatchEvent.HealthBeforeDeath, ShooterDeviceType = (DeviceType)killedMatchEvent.ShooterDeviceType, EquipmentDeviceType = GetMatchHostDeviceType(matchEvent.MatchHostDeviceId, hostDevices), HitLocation = (DeviceHitLocation)killedMatchEvent.HitLocation, WasKilled = true};
                    matchPlayer = GetMatchPlayer(killedMatchEvent.ShooterMatchHostDeviceId.GetValueOrDefault(), matchPlayers, hostDevices);
                }

                var shotMatchEvent = matchEvent as IMatchEventShot;
                if (shotMatchEvent != null)
                {
                    matchEventResult = new MatchEventHitEquipment { AmountHit = (int)shotMatchEvent.AmountDamaged, ShooterDeviceType = (DeviceType)shotMatchEvent.ShooterDeviceType, EquipmentDeviceType = GetMatchHostDeviceType(matchEvent.MatchHostDeviceId, hostDevices), HitLocation = (DeviceHitLocation)shotMatchEvent.HitLocation, WasKilled = false};
                    matchPlayer = GetMatchPlayer(shotMatchEvent.ShooterMatchHostDeviceId.GetValueOrDefault(), matchPlayers, hostDevices);
                }

                // Skips event types other than these three, and any event whose shooter resolves
                // to no player.
                if (matchEventResult == null || matchPlayer == null) continue;

                matchEventResult.Id = matchEvent.Id;
                matchEventResult.SecondsFromStart = (int)matchEvent.SecondsFromStart;
                matchPlayer.MatchEvents.Add(matchEventResult);
            }
        }

        /// <summary>
        /// Returns default(DeviceType) when no host device has the given id.
        /// </summary>
        private static DeviceType GetMatchHostDeviceType(Guid hostDeviceId, IEnumerable<IMatchHostDevice> hostDevices)
        {
            var matchHostDevice = hostDevices.FirstOrDefault(x => x.Id == hostDeviceId);
            return matchHostDevice?.DeviceType ?? default(DeviceType);
        }

        /// <summary>
        /// Returns null when the shooter's host device has no ranked player, or when that player is
        /// not in the list.
        /// </summary>
        private static int? GetMatchPlayerId(Guid hostAddressId, IEnumerable<MatchPlayer> matchPlayers, IEnumerable<IMatchHostDevice> hostDevices)
        {
            var matchPlayer = GetMatchPlayer(hostAddressId, matchPlayers, hostDevices);
            return matchPlayer?.PlayerId;
        }

        /// <summary>
        /// Expects the id to belong to one of the host devices. If none does, First throws
        /// InvalidOperationException, which inside the upload loop lands in its catch.
        /// </summary>
        private static MatchPlayer GetMatchPlayer(Guid hostAddressId, IEnumerable<MatchPlayer> matchPlayers, IEnumerable<IMatchHostDevice> hostDevices)
        {
            var shooterHostDevice = hostDevices.First(x => x.Id == hostAddressId);
            if (shooterHostDevice.RankedPlayerId == null)
            {
                return null;
            }

            // Compares the player id with the nullable ranked player id and returns null when no
            // player in this upload has it.
            var matchPlayer = matchPlayers.FirstOrDefault(x => x.PlayerId == shooterHostDevice.RankedPlayerId);
            return matchPlayer;
        }
    }
}
