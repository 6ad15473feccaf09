/*
 * Carries one player's row on a leaderboard: identity, position and rank, plus totals and
 * per-session and per-minute rates for score, kills, deaths and wins. It also holds shot counts
 * broken down by objective type. HomeLocation has a private setter and is written through
 * LoadHomeLocation. LeaderboardGetResponse.LoadHomeLocations makes that call with a name it
 * resolves from HomeLocationId.
 */
using System;

namespace TalroDor.Web.Data.Client
{
    public class LeaderboardPlayerRanking
    {
        public int PlayerId { get; set; }
        public string Username { get; set; }
        public int LeaderboardPosition { get; set; }
        public int Rank { get; set; }
        public int GlobalScore { get; set; }
        /// <summary>
        /// Matched against Facility.Id in LeaderboardGetResponse.LoadHomeLocations to choose the
        /// display name.
        /// </summary>
        public Guid HomeLocationId { get; set; }
        public string HomeLocation { get; private set; }
        public int Score { get; set; }
        public double ScorePerSession { get; set; }
        public double ScorePerMinute { get; set; }
        public int AchievementScore { get; set; }
        public int Kills { get; set; }
        public double KillsPerSession { get; set; }
        public double KillsPerMinute { get; set; }
        public int Deaths { get; set; }
        public double DeathsPerSession { get; set; }
        public double DeathsPerMinute { get; set; }
        public double KillDeathRatio { get; set; }
        public int LargestKillStreak { get; set; }
        public int ShotsFired { get; set; }
        public int ShotsHit { get; set; }
        public int ShotsHitObjectives { get; set; }
        public int ShotsHitBell { get; set; }
        public int ShotsHitDominationTakeovers { get; set; }
        public int ShotsHitHackerTakeovers { get; set; }
        public int ShotsHitPlatoonCaptures { get; set; }
        public int ShotsHitReconCaptures { get; set; }
        public int ShotsHitRushCaptures { get; set; }
        public int ShotsHitWhackAMole { get; set; }
        public int TimesHit { get; set; }
        public double Accuracy { get; set; }
        public int Wins { get; set; }
        public int Losses { get; set; }
        public double WinLossRatio { get; set; }
        public long TimePlayed { get; set; }
        public int SessionsPlayed { get; set; }

        /// <summary>
        /// Stores whatever string it gets. The caller in LeaderboardGetResponse already substitutes
        /// Unknown when no name is found.
        /// </summary>
        public void LoadHomeLocation(string locationDisplay)
        {
            HomeLocation = locationDisplay;
        }
    }
}
