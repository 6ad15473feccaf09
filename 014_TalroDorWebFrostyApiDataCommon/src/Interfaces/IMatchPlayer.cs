/*
 * Per-player statistics for one match on one team: kills and deaths, streaks, score, shots fired
 * and hit per target zone and game objective, times hit per body zone, heart rate range, time
 * played, role, difficulty and finish flags. Accuracy, ShotsHit, TimesHit and SniperRating are
 * get-only, so callers write the detailed counters instead.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IMatchPlayer
    {
        double Accuracy { get; }

        /// <summary>
        /// The heart rate values are nullable shorts, so they can be left unset.
        /// </summary>
        short? AverageHeartRate { get; set; }

        Guid Id { get; set; }

        int Kills { get; set; }

        int KillsFromChallengerVsChallenger { get; set; }

        int Deaths { get; set; }

        int DeathsFromChallengerVsChallenger { get; set; }

        int LargestKillStreak { get; set; }

        int LargestKillStreakBeforeHit { get; set; }

        Guid MatchTeamId { get; set; }
        short? MaximumHeartRate { get; set; }

        short? MinimumHeartRate { get; set; }

        int PlayerId { get; set; }

        int Respawns { get; set; }

        short RespawnTime { get; set; }

        RoleType RoleType { get; set; }

        int Score { get; set; }

        int ScoreFromBonus { get; set; }

        int ShotsFired { get; set; }

        int ShotsHit { get; }

        int ShotsHitBackLeft { get; set; }

        int ShotsHitBackRight { get; set; }

        int ShotsHitBell { get; set; }

        int ShotsHitChest { get; set; }

        int ShotsHitDominationTakeovers { get; set; }

        int ShotsHitFrontBottomLeft { get; set; }

        int ShotsHitFrontBottomRight { get; set; }

        int ShotsHitFrontTopLeft { get; set; }

        int ShotsHitFrontTopRight { get; set; }

        int ShotsHitGun { get; set; }

        int ShotsHitHeadshot { get; set; }

        int ShotsHitReconCaptures { get; set; }

        int ShotsHitWhackAMole { get; set; }

        int ShotsHitPlatoonCaptures { get; set; }

        int ShotsHitRushCaptures { get; set; }

        int ShotsHitHackerTakeovers { get; set; }

        double SkillLevel { get; set; }

        double SniperRating { get; }

        short StartingHealth { get; set; }

        /// <summary>
        /// TimePlayed is a long, like IMatchTeam.TimePlayed.
        /// </summary>
        long TimePlayed { get; set; }
        
        int TimesHit { get; }

        int TimesHitBackLeft { get; set; }

        int TimesHitBackRight { get; set; }

        int TimesHitChest { get; set; }

        int TimesHitFrontBottomLeft { get; set; }

        int TimesHitFrontBottomRight { get; set; }

        int TimesHitFrontTopLeft { get; set; }

        int TimesHitFrontTopRight { get; set; }

        int TimesHitGun { get; set; }

        int TimesHitHeadshot { get; set; }

        int TimesHitOperator { get; set; }

        DifficultyFlag DifficultyFlag { get; set; }

        bool IsMember { get; set; }

        bool TopPlayerFinish { get; set; }

        bool Winner { get; set; }
        
        /// <summary>
        /// LargestKillStreak also has a public setter, so this method is not the only way to change
        /// it.
        /// </summary>
        void UpdateLargestKillStreak(int largestKillStreak);

        void UpdateLargestKillStreakBeforeHit(int largestKillStreakBeforeHit);

        /// <summary>
        /// Takes both streak values in one call, while the two methods above each change one.
        /// </summary>
        void UpdateStreaks(int largestKillStreak, int largestKillStreakBeforeHit);

    }
}
