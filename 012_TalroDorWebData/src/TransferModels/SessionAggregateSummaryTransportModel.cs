/*
 * Sums per-player session summaries into one aggregate of score, kills, deaths, wins, losses,
 * streak, finishes and shots. An optional global ranking fills in the player's name, id and global
 * score. Kill/death ratio and accuracy are computed on read from the stored totals.
 */
using TalroDor.Web.Data.Models;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.TransferModels
{
    public class SessionAggregateSummaryTransportModel
    {
        public SessionAggregateSummaryTransportModel(List<FacilitySessionSummaryPlayer> sessionSummaryPlayers, GlobalPlayerRanking globalPlayerRanking = null)
        {
            // Bonus score is folded into the total score.
            Score = sessionSummaryPlayers.Sum(x => x.Score + x.ScoreFromBonus);
            Kills = sessionSummaryPlayers.Sum(x => x.Kills);
            Deaths = sessionSummaryPlayers.Sum(x => x.Deaths);
            Wins = sessionSummaryPlayers.Sum(x => x.Wins);
            Losses = sessionSummaryPlayers.Sum(x => x.Losses);
            // The streak is the maximum, not a sum. Max throws InvalidOperationException on an
            // empty list, while the Sum calls would return 0.
            LargestKillStreak = sessionSummaryPlayers.Max(x => x.LargestKillStreak);
            TopPlayerFinishes = sessionSummaryPlayers.Sum(x => x.TopPlayerFinishes);
            ShotsFired = sessionSummaryPlayers.Sum(x => x.ShotsFired);
            ShotsHit = sessionSummaryPlayers.Sum(x => x.ShotsHit);

            // Without a ranking, the player fields keep their defaults. With one, Player.User must
            // be loaded.
            if (globalPlayerRanking != null)
            {
                PlayerUsername = globalPlayerRanking.Player.User.UserName;
                PlayerId = globalPlayerRanking.PlayerId;
                PlayerGlobalScore = globalPlayerRanking.Score;
            }
        }

        public string PlayerUsername { get; set; }

        public int PlayerId { get; set; }

        public int PlayerGlobalScore { get; set; }

        public int Score { get; set; }

        public int Kills { get; set; }

        public int Deaths { get; set; }

        /// <summary>
        /// Floating-point division: with zero Deaths the result is PositiveInfinity, or NaN if
        /// Kills is also zero.
        /// </summary>
        public double KillDeathRatio => (Kills + 0.0) / Deaths;

        public int Wins { get; set; }

        public int Losses { get; set; }

        public int LargestKillStreak { get; set; }

        public int TopPlayerFinishes { get; set; }

        public int ShotsFired { get; set; }

        public int ShotsHit { get; set; }

        /// <summary>
        /// Same rule as the ratio: zero ShotsFired gives Infinity or NaN instead of an exception.
        /// </summary>
        public double Accuracy => (ShotsHit + 0.0) / ShotsFired;
    }
}
