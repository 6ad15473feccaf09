/*
 * Carries a player's ranking figures for one session mode: achievement score, skill level and win
 * and loss totals. It also holds kill and death counts split by opponent type and role, shots
 * landed by zone and by objective target, times hit by zone, streaks, score and per-minute rates.
 * The class has no logic; every value is set by its caller. Most counter names match
 * MatchPlayerTransportModel's, although nothing here maps one type to the other.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.TransferModels
{
    public class GlobalPlayerRankingTransportModel
    {
        public int AchievementScore { get; set; }
        public double SkillLevel { get; set; }
        public int PlayerId { get; set; }
        public SessionMode SessionMode { get; set; }
        /// <summary>
        /// Differs from LargestKillStreakBeforeHit, which is kept separately at the end of the
        /// class.
        /// </summary>
        public int LargestKillStreak { get; set; }
        public int Kills { get; set; }
        public int KillsFromChallengerVsChallenger { get; set; }
        public int KillsAsVeteran { get; set; }
        public int KillsAsElite { get; set; }
        public int KillsAsLegendary { get; set; }
        public int Deaths { get; set; }
        public int DeathsFromChallengerVsChallenger { get; set; }
        public int DeathsAsVeteran { get; set; }
        public int DeathsAsElite { get; set; }
        public int DeathsAsLegendary { get; set; }
        public int Respawns { get; set; }
        /// <summary>
        /// Three streak values, current, best and worst, held as plain integers with no rule tying
        /// them together here.
        /// </summary>
        public int CurrentStreak { get; set; }
        public int BestStreak { get; set; }
        public int WorstStreak { get; set; }
        public int ShotsFired { get; set; }
        public int ShotsHit { get; set; }
        public int ShotsHitHeadshot { get; set; }
        public int ShotsHitFrontTopLeft { get; set; }
        public int ShotsHitFrontTopRight { get; set; }
        public int ShotsHitFrontBottomLeft { get; set; }
        public int ShotsHitFrontBottomRight { get; set; }
        public int ShotsHitBackLeft { get; set; }
        public int ShotsHitBackRight { get; set; }
        public int ShotsHitChest { get; set; }
        public int ShotsHitGun { get; set; }
        public int TimesHitHeadshot { get; set; }
        public int TimesHitFrontTopLeft { get; set; }
        public int TimesHitFrontTopRight { get; set; }
        public int TimesHitFrontBottomLeft { get; set; }
        public int TimesHitFrontBottomRight { get; set; }
        public int TimesHitBackLeft { get; set; }
        public int TimesHitBackRight { get; set; }
        public int TimesHitOperator { get; set; }
        public int TimesHitGun { get; set; }
        public int TimesHitChest { get; set; }
        public int TimesHit { get; set; }
        public int Wins { get; set; }
        public int Losses { get; set; }
        /// <summary>
        /// Declared long, matching MatchPlayerTransportModel.TimePlayed and
        /// MatchTeamTransportModel.TimePlayed.
        /// </summary>
        public long TimePlayed { get; set; }
        public int TopPlayerFinishes { get; set; }
        public int Score { get; set; }
        public int ScoreFromBonus { get; set; }
        /// <summary>
        /// Rates are stored as given; nothing in this class derives them from Kills, Score or
        /// TimePlayed.
        /// </summary>
        public double KillsPerMinute { get; set; }
        public double ScorePerMinute { get; set; }
        public int ShotsHitBell { get; set; }
        public int ShotsHitDominationTakeovers { get; set; }
        public int ShotsHitWhackAMole { get; set; }
        public int ShotsHitReconCaptures { get; set; }
        public int ShotsHitPlatoonCaptures { get; set; }
        public int ShotsHitRushCaptures { get; set; }
        public int ShotsHitHackerTakeovers { get; set; }
        public int LargestKillStreakBeforeHit { get; set; }
    }
}
