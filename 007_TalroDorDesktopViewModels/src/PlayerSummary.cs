/*
 * Accumulates one player's match statistics and score from match events. The constructor seeds
 * fired shots from the device's slave devices. AddHit, AddKill, AddDeath, CaptureTube and Respawn
 * then update accuracy, kill and death counts, streaks, score and per-opponent tallies. Stop
 * applies the end-of-match bonuses once. Equality goes by an identity taken from the ranked id,
 * Zigbee address, player name or a per-instance GUID; the same identity decides
 * IsMostValuablePlayer.
 */
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.MatchEvents;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Helpers;
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using MatchHostDevice = TalroDor.Data.MatchHostDevice;
using MatchTeam = TalroDor.Data.MatchTeam;

namespace TalroDor.Desktop.ViewModels
{
    public class PlayerSummary : IEquatable<PlayerSummary>
    {
        /// <summary>
        /// Starts at zero; fired shots are added once in the constructor, and each AddHit adds one
        /// hit.
        /// </summary>
        private readonly TalroDor.Web.Data.Helpers.AccuracyHelper _accuracyHelper = new TalroDor.Web.Data.Helpers.AccuracyHelper(0, 0);
        private readonly CaptureTubeBonus _captureTubeBonus;
        /// <summary>
        /// Fallback identity, fixed per instance, so a summary with no id, address or name equals
        /// no other summary.
        /// </summary>
        private readonly string _defaultIdentity = Guid.NewGuid().ToString();
        /// <summary>
        /// Kill counts per victim name; _nemesisDictionary holds death counts per killer name.
        /// </summary>
        private readonly Dictionary<string, int> _dominateDictionary = new Dictionary<string, int>();
        /// <summary>
        /// Both lists get an entry for every opponent met and both count the same kills and deaths;
        /// they differ only in which Combine call merges them.
        /// </summary>
        private readonly IList<DominationKill> _dominateList = new List<DominationKill>();
        private readonly KillDeathRatio _killDeathRatio = new KillDeathRatio(0, 0);
        private readonly MatchEventSummary _matchEventSummary;
        private readonly MatchHostDevice _matchHostDevice;
        private readonly MatchTeam _matchTeam;
        private readonly Dictionary<string, int> _nemesisDictionary = new Dictionary<string, int>();
        private readonly IList<DominationKill> _nemesisList = new List<DominationKill>();
        private readonly StreakValue _streakValue = new StreakValue();
        private bool _hasStopped;

        public PlayerSummary(MatchEventSummary matchEventSummary, MatchTeam matchTeam, MatchHostDevice matchHostDevice)
        {
            if (matchEventSummary == null) throw new ArgumentNullException("matchEventSummary");
            if (matchTeam == null) throw new ArgumentNullException("matchTeam");
            if (matchHostDevice == null) throw new ArgumentNullException("matchHostDevice");

            _matchEventSummary = matchEventSummary;
            _matchHostDevice = matchHostDevice;
            _matchTeam = matchTeam;

            // The capture bonus depends on the game mode and is used both by CaptureTube and for
            // hits on a captured tube.
            _captureTubeBonus = CaptureTubeBonus.Factory(_matchEventSummary.GameModeType);

            // Fired shots are the sum of ShotCount over all slave devices of this host, e.g. 40
            // and 25 give 65.
            var shotCount = _matchHostDevice.MatchSlaveDevices.Sum(x => x.ShotCount);

            _accuracyHelper.IncrementFired(shotCount);
        }

        public double Accuracy
        {
            get { return _accuracyHelper.Accuracy; }
        }

        public int Deaths
        {
            get { return _killDeathRatio.Deaths; }
        }

        public long Duration
        {
            get { return _matchEventSummary.Duration; }
        }

        public string EqualityIdentity
        {
            // Checked in order: ranked player id, Zigbee address, player name, then the instance
            // GUID; empty strings are skipped.
            get
            {
                if (_matchHostDevice.RankedPlayerId.HasValue)
                {
                    return _matchHostDevice.RankedPlayerId.Value.ToString();
                }

                if (!string.IsNullOrEmpty(_matchHostDevice.ZigbeeAddress))
                {
                    return _matchHostDevice.ZigbeeAddress;
                }

                if (!string.IsNullOrEmpty(_matchHostDevice.PlayerName))
                {
                    return _matchHostDevice.PlayerName;
                }

                return _defaultIdentity;
            }
        }

        public int Fired
        {
            get { return _accuracyHelper.Fired; }
        }

        public int Hit
        {
            get { return _accuracyHelper.Hit; }
        }

        public int ReceivedHits { get; set; }

        public Guid Id
        {
            get { return _matchHostDevice.Id; }
        }

        public bool IsAccessory
        {
            get
            {
                return _matchHostDevice.DeviceType == DeviceType.AccessoryAlpha
                       || _matchHostDevice.DeviceType == DeviceType.AccessoryBravo
                       || _matchHostDevice.DeviceType == DeviceType.AccessoryCharlie
                       || _matchHostDevice.DeviceType == DeviceType.MileStoneGold
                       || _matchHostDevice.DeviceType == DeviceType.AccessoryDelta;
            }
        }

        public bool IsMostValuablePlayer
        {
            // Uses identity equality; a null top summary gives false.
            get { return Equals(_matchEventSummary.TopPlayerSummary); }
        }

        public bool IsWinner
        {
            get { return _matchTeam.Winner; }
        }

        public string TeamName
        {
            get { return _matchTeam.Name; }
        }

        public double KillDeathRatio
        {
            get { return _killDeathRatio.Ratio; }
        }

        public int Kills
        {
            get { return _killDeathRatio.Kills; }
        }

        public int LargestKillStreak
        {
            get { return _streakValue.Largest; }
        }

        public string Name
        {
            get { return _matchHostDevice.PlayerName; }
        }

        public int Score { get; private set; }

        /// <summary>
        /// The dictionary is keyed by name, so a null name throws from the lookup.
        /// </summary>
        public void AddDeath(string playerName)
        {
            _killDeathRatio.IncrementDeaths(1);

            if (!_nemesisDictionary.ContainsKey(playerName))
            {
                _nemesisDictionary[playerName] = 0;
            }

            _nemesisDictionary[playerName]++;

            AddToLists(playerName, false);
        }

        /// <summary>
        /// Each hit scores 3 on a domination tube, the mode's capture bonus on a captured tube, and
        /// 1 anywhere else.
        /// </summary>
        public void AddHit(DeviceHitLocation deviceHitLocation)
        {
            _accuracyHelper.IncrementHits(1);

            if (deviceHitLocation == DeviceHitLocation.DominationTube)
            {
                Score += 3;
            }
            else if (deviceHitLocation == DeviceHitLocation.CapturedTube)
            {
                Score += _captureTubeBonus.GetBonus();
            }
            else
            {
                Score += 1;
            }
        }

        public void AddHitReceived()
        {
            ReceivedHits += 1;
        }

        /// <summary>
        /// Each kill scores 10 plus 3 times the streak bonus after the streak is incremented, e.g.
        /// a BonusStreak of 2 gives 16.
        /// </summary>
        public void AddKill(string playerName)
        {
            _killDeathRatio.IncrementKills(1);

            Score += 10;

            _streakValue.Increment();

            Score += 3 * _streakValue.BonusStreak;

            if (!_dominateDictionary.ContainsKey(playerName))
            {
                _dominateDictionary[playerName] = 0;
            }

            _dominateDictionary[playerName]++;

            AddToLists(playerName, true);
        }

        /// <summary>
        /// Creates the opponent's entry in both lists before incrementing it, so the First calls
        /// below always find one.
        /// </summary>
        private void AddToLists(string playerName, bool withKill)
        {
            if (_nemesisList.All(x => x.Name != playerName))
            {
                _nemesisList.Add(new DominationKill(playerName, 0, 0));
            }

            if (_dominateList.All(x => x.Name != playerName))
            {
                _dominateList.Add(new DominationKill(playerName, 0, 0));
            }

            if (withKill)
            {
                _nemesisList.First(x => x.Name == playerName).AddKill(1);
                _dominateList.First(x => x.Name == playerName).AddKill(1);
            }
            else
            {
                _nemesisList.First(x => x.Name == playerName).AddDeath(1);
                _dominateList.First(x => x.Name == playerName).AddDeath(1);
            }
        }

        public void CaptureTube()
        {
            Score += _captureTubeBonus.GetBonus();
        }

        /// <summary>
        /// Merges this player's tallies into the given list, which is changed in place; the
        /// player's own list stays as it is.
        /// </summary>
        public void CombineDominations(IList<DominationKill> dominationKills)
        {
            Combine(dominationKills, _dominateList);
        }

        public void CombineNemeses(IList<DominationKill> dominationKills)
        {
            Combine(dominationKills, _nemesisList);
        }

        /// <summary>
        /// Only the streak resets on respawn; kills and score are kept.
        /// </summary>
        public void Respawn()
        {
            _streakValue.Reset();
        }

        /// <summary>
        /// Runs once. Every player gets 50, and winners also get 75 before the total is multiplied
        /// by 1.5 and rounded. For example, 100 becomes 150, then 225, then 337.5, which rounds to
        /// even as 338. A loser stays at 150.
        /// </summary>
        public void Stop()
        {
            if (_hasStopped) return;

            _hasStopped = true;

            Score += 50;

            if (!_matchTeam.Winner) return;

            Score += 75;
            Score = (int)Math.Round(Score * 1.5, 0);
        }

        /// <summary>
        /// For each entry of listTwo, a name missing from listOne is added as a copy, and an
        /// existing one has the kills and deaths added to it.
        /// </summary>
        private static void Combine(IList<DominationKill> listOne, IList<DominationKill> listTwo)
        {
            foreach (var entry in listTwo)
            {
                var newDomination = listOne.FirstOrDefault(x => x.Name == entry.Name);

                if (newDomination == null)
                {
                    listOne.Add(new DominationKill(entry.Name, entry.Kills, entry.Deaths));
                    continue;
                }

                newDomination.AddKill(entry.Kills)
                    .AddDeath(entry.Deaths);
            }
        }

        public bool Equals(PlayerSummary other)
        {
            // String equality here is ordinal and case-sensitive, so a ranked id and a name with
            // the same text compare equal.
            return other != null && EqualityIdentity.Equals(other.EqualityIdentity);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PlayerSummary);
        }

        public override int GetHashCode()
        {
            // Hashes the same identity Equals compares, so summaries can serve as keys in
            // dictionaries and sets.
            return EqualityIdentity.GetHashCode();
        }
    }
}
