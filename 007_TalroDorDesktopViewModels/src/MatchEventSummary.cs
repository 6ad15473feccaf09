/*
 * Rebuilds match statistics by replaying the events of a finished match. The constructor creates
 * team and player summaries and indexes the players by id. It then applies every event in time
 * order, so each event can update players through the IMatchEventContext methods here. Afterwards
 * it stops every player, drops teams without players and puts winners first. Kill and accuracy
 * totals are fixed at construction, while averages, score and the top player are recomputed from
 * TeamSummaries on each read.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TalroDor.Data;
using TalroDor.Data.Interfaces;
using PelbeNo.Common.Enums;



using TalroDor.Web.Data;
using TalroDor.Web.Data.Helpers;
using PelbeNo.Common;
namespace TalroDor.Desktop.ViewModels
{
    public class MatchEventSummary : IMatchEventContext
    {
        readonly AccuracyHelper _accuracyHelper;
        readonly KillDeathRatio _killDeathRatio;
        readonly Match _match;
        /// <summary>
        /// Holds every player summary by Id for the event callbacks; ToDictionary throws if two
        /// players share an Id.
        /// </summary>
        readonly IDictionary<Guid, PlayerSummary> _playerSummaries;
        public MatchEventSummary(Match match, string location = "")
        {
            // Completed is checked before Started, so a match with neither value set reports the
            // not-completed message.
            if (!match.Completed.HasValue)
            {
                throw new ArgumentException("CANNOT AGGREGATE MATCHES NOT COMPLETED");
            }

            if (!match.Started.HasValue)
            {
                throw new ArgumentException("CANNOT AGGREGATE MATCHES NOT STARTED");
            }

            _match = match;
            Location = location;
            // Teams are first ordered by score, highest first. Each TeamSummary receives this
            // summary as its context.
            TeamSummaries =
                match
                    .MatchTeams
                    .Select(x => new TeamSummary(this, x))
                    .OrderByDescending(x => x.Score)
                    .ToArray();
            _playerSummaries =
                TeamSummaries
                    .SelectMany(x => x.PlayerSummaries)
                    .ToDictionary(x => x.Id);
            // Events are replayed by SecondsFromStart, and EventIndex breaks ties between events
            // in the same second, so kills, respawns and stops are applied in recorded order.
            foreach (var ev in
                     match.MatchEvents
                         .OrderBy(x => x.SecondsFromStart)
                         .ThenBy(x => x.EventIndex))
            {
                ev.Apply(this);
            }

            foreach (var teamSummary in TeamSummaries)
            {
                foreach (var playerSummary in teamSummary.PlayerSummaries)
                {
                    // Every player is stopped after the replay, including players already stopped
                    // by a Stop event, and only then is team post-match data updated.
                    playerSummary.Stop();
                }

                teamSummary.UpdatePostMatchData();
            }

            // Teams without players are removed and winners are moved first. OrderBy is stable, so
            // each group keeps its score order: scores 50 (lost), 40 (won), 30 (won) become 40,
            // 30, 50.
            TeamSummaries =
                TeamSummaries
                    .Where(x => x.HasPlayers)
                    .OrderBy(x => x.IsWinner ? 0 : 1)
                    .ToArray();

            // These totals cover only the teams that remain after filtering.
            _accuracyHelper = new AccuracyHelper(
                TeamSummaries.Sum(x => x.Fired),
                TeamSummaries.Sum(x => x.Hit));


            _killDeathRatio = new KillDeathRatio(
                TeamSummaries.Sum(x => x.Kills),
                TeamSummaries.Sum(x => x.Deaths));

            Completed = match.Completed.Value;
            Started = match.Started.Value;
        }

        /// <summary>
        /// This is the mean of per-player accuracy, not total hits over total shots. Average throws
        /// InvalidOperationException when no team has players.
        /// </summary>
        public double Accuracy
        {
            get
            {
                return TeamSummaries
                    .SelectMany(x => x.PlayerSummaries)
                    .Average(x => x.Accuracy);
            }
        }

        public DateTime Completed { get; }
        public DateTime Created
        {
            get { return _match.Created; }
        }

        public long Duration
        {
            get { return _match.ActualDuration; }
        }

        public bool FriendlyFire
        {
            get { return _match.FriendlyFire; }
        }

        public GameModeType GameModeType
        {
            get { return _match.GameModeType; }
        }

        /// <summary>
        /// This is the mean of per-player ratios, so players at 4 and 0 give 2 whatever their kill
        /// and death counts. Like Accuracy, it throws when there are no players.
        /// </summary>
        public double KillDeathRatio
        {
            get
            {
                return TeamSummaries
                    .SelectMany(x => x.PlayerSummaries)
                    .Average(x => x.KillDeathRatio);
            }
        }

        public int Kills
        {
            get { return _killDeathRatio.Kills; }
        }

        public string Location { get; private set; }

        public string Name
        {
            get { return _match.Name; }
        }

        public int NumberOfPlayers
        {
            get
            {
                return TeamSummaries
                    .SelectMany(x => x.PlayerSummaries)
                    .Count();
            }
        }

        public int Score
        {
            get { return TeamSummaries.Sum(x => x.Score); }
        }

        public DateTime Started { get; }

        public TeamSummary[] TeamSummaries { get; }

        /// <summary>
        /// Returns null when there are no teams. Otherwise it replaces the candidate only on a
        /// strictly higher Score, so a tie keeps the earlier team, and after the reordering that
        /// means winners come first. A winner's top player at 20 and a loser's at 20 yield the
        /// winner's player.
        /// </summary>
        public PlayerSummary TopPlayerSummary
        {
            get
            {
                if (!TeamSummaries.Any()) return null;

                var topPlayerSummary = TeamSummaries.First().TopPlayerSummary;
                foreach (var teamSummary in TeamSummaries)
                {
                    if (topPlayerSummary == null)
                    {
                        topPlayerSummary = teamSummary.TopPlayerSummary;
                    }
                    else if (teamSummary.TopPlayerSummary != null &&
                        teamSummary.TopPlayerSummary.Score > topPlayerSummary.Score)
                    {
                        topPlayerSummary = teamSummary.TopPlayerSummary;
                    }
                }

                return topPlayerSummary;
            }
        }

        public IEnumerable<TeamSummary> Winners
        {
            get
            {
                return TeamSummaries.Where(x => x.IsWinner);
            }
        }

        /// <summary>
        /// Only fatal forced damage counts, and it is recorded as a death credited to "ICE"; the
        /// amount is not used.
        /// </summary>
        public void ForceDamage(Guid id, short amount, bool wasKilled)
        {
            if (wasKilled)
            {
                _playerSummaries[id].AddDeath("ICE");
            }
        }

        public void ForceKill(Guid id)
        {
            _playerSummaries[id].AddDeath("ICE");
        }

        /// <summary>
        /// Heals do not change the summary.
        /// </summary>
        public void Heal(Guid id, short amount)
        {
        }

        /// <summary>
        /// Kills with no shooter are ignored. Otherwise the shooter gets a hit at the hit location
        /// and a kill naming the victim, and the victim gets a death naming the shooter. An unknown
        /// id throws KeyNotFoundException.
        /// </summary>
        public void Kill(MatchEventKilled matchEventKilled)
        {
            if (!matchEventKilled.ShooterMatchHostDeviceId.HasValue) return;

            _playerSummaries[matchEventKilled.ShooterMatchHostDeviceId.Value]
                .AddHit(matchEventKilled.HitLocation);

            _playerSummaries[matchEventKilled.ShooterMatchHostDeviceId.Value]
                .AddKill(matchEventKilled.MatchHostDevice.PlayerName);

            _playerSummaries[matchEventKilled.MatchHostDeviceId]
                .AddDeath(matchEventKilled.ShooterMatchHostDevice.PlayerName);
        }

        public void Respawn(Guid id)
        {
            _playerSummaries[id].Respawn();
        }

        /// <summary>
        /// Shots without a shooter are ignored. A shot counts as a hit for the shooter and as a
        /// received hit for the target.
        /// </summary>
        public void Shot(MatchEventShot matchEventShot)
        {
            if (!matchEventShot.ShooterMatchHostDeviceId.HasValue)
            {
                return;
            }

            _playerSummaries[matchEventShot.ShooterMatchHostDeviceId.Value]
                  .AddHit(matchEventShot.HitLocation);          

            _playerSummaries[matchEventShot.MatchHostDeviceId].AddHitReceived();
        }

        public void Start(Guid id)
        {
        }

        public void Stop(Guid id)
        {
            _playerSummaries[id].Stop();
        }

        /// <summary>
        /// A tube capture is first counted as a hit at DeviceHitLocation.ArmLeft, then recorded as
        /// a capture.
        /// </summary>
        public void CaptureTube(Guid id)
        {
            _playerSummaries[id].AddHit(DeviceHitLocation.ArmLeft);
            _playerSummaries[id].CaptureTube();
        }
    }
}
