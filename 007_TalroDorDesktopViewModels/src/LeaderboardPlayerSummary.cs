/*
 * Combines one or more PlayerSummary records, keyed by Id, into a single set of bindable totals
 * for a leaderboard printout. Add and Remove change the dictionary and the running kill, death,
 * hit and fired counters, and then call Refresh. Refresh rebuilds every other total from the
 * stored summaries, so the displayed values always reflect the current set. Facility website and
 * note text are read from the license provider when the object is built.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Services;
using TalroDor.Web.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class LeaderboardPlayerSummary : BaseViewModel<LeaderboardPlayerSummary>
    {
        #region Private Fields
        /// <summary>
        /// Keyed by PlayerSummary.Id, so the same summary can be counted only once; Contains,
        /// CanRemove and Remove all look up by this key.
        /// </summary>
        private readonly Dictionary<Guid, PlayerSummary> _playerSummaries = new Dictionary<Guid, PlayerSummary>();
        private readonly ILicenseProvider _licenseProvider = Container.GetObject<ILicenseProvider>();
        /// <summary>
        /// Running totals start at zero and change only in Add and Remove, unlike the other totals,
        /// which Refresh recomputes from scratch.
        /// </summary>
        private readonly KillDeathRatio _killDeathRatio = new KillDeathRatio(0, 0);
        private readonly Web.Data.Helpers.AccuracyHelper _accuracyHelper = new Web.Data.Helpers.AccuracyHelper(0, 0);
        #endregion
        #region Constructors
        /// <summary>
        /// Field initializers run before this body, so the helpers already exist when Add is called
        /// here; IsPreview starts true.
        /// </summary>
        private LeaderboardPlayerSummary(PlayerSummary playerSummary)
        {
            Name = playerSummary.Name;
            Date = DateTime.Now;
            Id = playerSummary.Id;
            DominatedPlayers = new ObservableCollection<DominationKill>();
            NemesisPlayers = new ObservableCollection<DominationKill>();
            IsPreview = true;

            Add(playerSummary);

            FacilityWebsite = _licenseProvider.GetFacilityInformation().Website;
            // When the facility has no printed note, the localized thank-you text is used instead.
            FacilityNote = _licenseProvider.GetFacilityInformation().PrintedNote ?? DisplayResources.ThankYouForPlaying;
        }

        /// <summary>
        /// An empty array makes First() throw. The first element is added by the chained
        /// constructor, and ForEach(Add) then skips it because Add ignores Ids it already holds.
        /// </summary>
        public LeaderboardPlayerSummary(PlayerSummary[] playerSummaries) : this(playerSummaries.First())
        {
            playerSummaries.ForEach(Add);
            var winningTeams = playerSummaries.Where(x => x.IsWinner).Select(x => x.TeamName).Distinct();
            // Prepends the distinct team names of winning summaries to the note, for example
            // "Winning Team: Red, Blue" followed by a line break and the existing note.
            FacilityNote = "Winning Team: " + string.Join(", ", winningTeams) + "\r\n " + FacilityNote;
        }
        #endregion

        #region Properties
        public string FacilityWebsite
        {
            get => GetValue(c => c.FacilityWebsite);
            set => SetValue(c => c.FacilityWebsite, value);
        }

        public string FacilityNote
        {
            get => GetValue(c => c.FacilityNote);
            set => SetValue(c => c.FacilityNote, value);
        }

        public bool IsPreview
        {
            get => GetValue(c => c.IsPreview);
            set => SetValue(c => c.IsPreview, value);
        }

        public double Accuracy
        {
            get => GetValue(c => c.Accuracy);
            // AccuracyDisplay is passed as well because that string is derived from this value.
            set => SetValue(c => c.Accuracy, value, x => x.AccuracyDisplay);
        }

        public DateTime Date
        {
            get => GetValue(c => c.Date);
            set => SetValue(c => c.Date, value);
        }

        public int Deaths
        {
            get => GetValue(c => c.Deaths);
            set => SetValue(c => c.Deaths, value);
        }

        public ObservableCollection<DominationKill> DominatedPlayers
        {
            get => GetValue(c => c.DominatedPlayers);
            set => SetValue(c => c.DominatedPlayers, value);
        }

        public long Duration
        {
            get => GetValue(c => c.Duration);
            set => SetValue(c => c.Duration, value);
        }

        public string EqualityIdentity => _playerSummaries.First().Value.EqualityIdentity;

        public Guid Id
        {
            get => GetValue(c => c.Id);
            set => SetValue(c => c.Id, value);
        }

        public double KillDeathRatio
        {
            get => GetValue(c => c.KillDeathRatio);
            set => SetValue(c => c.KillDeathRatio, value);
        }

        public int Kills
        {
            get => GetValue(c => c.Kills);
            set => SetValue(c => c.Kills, value);
        }

        public double KillsPerMinute
        {
            get => GetValue(c => c.KillsPerMinute);
            set => SetValue(c => c.KillsPerMinute, value);
        }

        public int LargestKillStreak
        {
            get => GetValue(c => c.LargestKillStreak);
            set => SetValue(c => c.LargestKillStreak, value);
        }

        /// <summary>
        /// Duration is in ticks, so 6,000,000,000 ticks gives 10 minutes.
        /// </summary>
        public double Minutes => new TimeSpan(Duration).TotalMinutes;
        public string Name { get; private set; }

        public ObservableCollection<DominationKill> NemesisPlayers
        {
            get => GetValue(c => c.NemesisPlayers);
            set => SetValue(c => c.NemesisPlayers, value);
        }

        public int NumberMostValuablePlayer
        {
            get => GetValue(c => c.NumberMostValuablePlayer);
            set => SetValue(c => c.NumberMostValuablePlayer, value);
        }

        public int Score
        {
            get => GetValue(c => c.Score);
            set => SetValue(c => c.Score, value);
        }

        public double ScorePerMinute
        {
            get => GetValue(c => c.ScorePerMinute);
            set => SetValue(c => c.ScorePerMinute, value);
        }

        public int SessionRank
        {
            get => GetValue(c => c.SessionRank);
            // Both SessionRank and SessionPlayersCount list SessionRankDisplay, because the
            // "rank/count" text is built from both values.
            set => SetValue(c => c.SessionRank, value, c => c.SessionRankDisplay);
        }

        public int SessionPlayersCount
        {
            get => GetValue(c => c.SessionPlayersCount);
            set => SetValue(c => c.SessionPlayersCount, value, c => c.SessionRankDisplay);
        }

        public double WinningPercentage
        {
            get => GetValue(c => c.WinningPercentage);
            set => SetValue(c => c.WinningPercentage, value);
        }

        public string DateDisplay => Date.ToShortDateString() + " " + Date.ToShortTimeString();

        public string WebsiteDisplay => FacilityWebsite?.Replace(@"http://", string.Empty) ?? "";

        public string SessionRankDisplay => string.Format("{0}/{1}", SessionRank, SessionPlayersCount);

        /// <summary>
        /// Converts the fraction to a whole percent, rounding halves away from zero and capping at
        /// 100. For example, 0.125 becomes 12.5 and then 13%.
        /// </summary>
        public string AccuracyDisplay => $"{Math.Min(100, Math.Round(Accuracy * 100, 0, MidpointRounding.AwayFromZero))}%";
        #endregion

        #region Methods
        public void Add(PlayerSummary playerSummary)
        {
            // Duplicates are ignored silently, which is what lets the array constructor re-add its
            // first element safely.
            if (Contains(playerSummary))
                return;

            _killDeathRatio.IncrementKills(playerSummary.Kills);
            _killDeathRatio.IncrementDeaths(playerSummary.Deaths);

            _accuracyHelper.IncrementFired(playerSummary.Fired);
            _accuracyHelper.IncrementHits(playerSummary.Hit);

            _playerSummaries.Add(playerSummary.Id, playerSummary);
            Refresh();
        }

        public bool CanRemove(PlayerSummary playerSummary)
        {
            // Refuses removal of the last summary, because Remove throws when the set would become
            // empty.
            return _playerSummaries.ContainsKey(playerSummary.Id) && _playerSummaries.Count > 1;
        }

        public bool Contains(PlayerSummary playerSummary)
        {
            return _playerSummaries.ContainsKey(playerSummary.Id);
        }

        public void Remove(PlayerSummary playerSummary)
        {
            // Removal happens before the emptiness check. A caller should test with CanRemove
            // first.
            var removed = _playerSummaries.Remove(playerSummary.Id);
            if (!removed)
                throw new ArgumentException("playerSummary not found");

            if (!_playerSummaries.Any())
                throw new ArgumentException("cannot have empty player summary");

            // Only the kill and death counters are reduced here. Refresh then recomputes the
            // remaining totals from the summaries that are left.
            _killDeathRatio.DecrementKills(playerSummary.Kills);
            _killDeathRatio.DecrementDeaths(playerSummary.Deaths);

            Refresh();
        }

        private void Refresh()
        {
            // Ratio is rounded to one decimal place and accuracy to four, so AccuracyDisplay works
            // from a value such as 0.4567.
            KillDeathRatio = Math.Round(_killDeathRatio.Ratio, 1);
            Accuracy = Math.Round(_accuracyHelper.Accuracy, 4);
            Deaths = _killDeathRatio.Deaths;

            // These totals are reset and summed again from all stored summaries on each call, so
            // adding or removing a summary never leaves stale values behind.
            Score = 0;
            LargestKillStreak = 0;
            NumberMostValuablePlayer = 0;
            WinningPercentage = 0;
            Kills = 0;
            Duration = 0;

            DominatedPlayers.Clear();
            NemesisPlayers.Clear();

            var dominations = new List<DominationKill>();
            var nemeses = new List<DominationKill>();

            // The largest kill streak is a maximum across summaries, and the other values are
            // sums. WinningPercentage first counts winners here and is divided afterwards.
            foreach (var playerSummary in _playerSummaries.Values)
            {
                Score += playerSummary.Score;
                Kills += playerSummary.Kills;

                if (LargestKillStreak < playerSummary.LargestKillStreak)
                {
                    LargestKillStreak = playerSummary.LargestKillStreak;
                }

                if (playerSummary.IsMostValuablePlayer)
                {
                    ++NumberMostValuablePlayer;
                }

                if (playerSummary.IsWinner)
                {
                    ++WinningPercentage;
                }

                // Each summary merges its domination and nemesis data into the shared lists, which
                // are ranked after the loop.
                playerSummary.CombineDominations(dominations);
                playerSummary.CombineNemeses(nemeses);

                Duration += playerSummary.Duration;
            }

            // Kills is divided by the combined minutes of all summaries. For example, 25 kills
            // over 10 minutes gives 2.5.
            KillsPerMinute = Kills / Minutes;
            ScorePerMinute = Score / Minutes;

            // With several summaries the win count becomes a fraction, so 2 wins out of 3 gives
            // about 0.667. With a single summary the value stays at 0 or 1.
            if (_playerSummaries.Values.Count > 1)
            {
                WinningPercentage /= _playerSummaries.Values.Count;
            }

            // Keeps at most three entries, highest kill count first, and drops entries with zero
            // kills. Nemeses are chosen the same way by deaths.
            foreach (var domination in dominations.OrderByDescending(x => x.Kills).Where(x => x.Kills > 0).Take(3))
            {
                DominatedPlayers.Add(domination);
            }

            foreach (var nemesis in nemeses.OrderByDescending(x => x.Deaths).Where(x => x.Deaths > 0).Take(3))
            {
                NemesisPlayers.Add(nemesis);
            }
        }
        #endregion
    }
}
