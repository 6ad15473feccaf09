/*
 * Extends a player's ranking record with an achievement score and a skill level, and turns it into
 * a transport model. ToTransportModel builds a new GlobalPlayerRankingTransportModel and copies
 * into it the two values declared here plus the statistics inherited from PlayerRanking. Each
 * field is copied under the same name, and the two per-minute rates are cast to double on the way.
 */
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Stores nothing of its own beyond the two values below; the player key, session mode and all
    /// counters come from PlayerRanking.
    /// </summary>
    public class GlobalPlayerRanking : PlayerRanking, IModelTransporter<GlobalPlayerRankingTransportModel>, IGlobalPlayerRanking
    {
        /// <summary>
        /// Copied as-is into the transport model's AchievementScore.
        /// </summary>
        public int AchievementScore { get; set; }
        /// <summary>
        /// Copied as-is into the transport model's SkillLevel.
        /// </summary>
        public double SkillLevel { get; set; }

        /// <summary>
        /// Returns a fresh object on each call, so later changes to this entity do not reach a
        /// model already returned, and edits to the model do not reach the entity. Nothing in the
        /// body reads the parameter.
        /// </summary>
        public GlobalPlayerRankingTransportModel ToTransportModel(bool recurseNestedItems = true)
        {
            // Only the fields listed in this initializer travel; a statistic added to
            // PlayerRanking later is left at its default in the model until it is added here.
            return new GlobalPlayerRankingTransportModel
            {
                AchievementScore = AchievementScore,
                SkillLevel = SkillLevel,
                PlayerId = PlayerId,
                SessionMode = SessionMode,
                LargestKillStreak = LargestKillStreak,
                Kills = Kills,
                KillsFromChallengerVsChallenger = KillsFromChallengerVsChallenger,
                KillsAsVeteran = KillsAsVeteran,
                KillsAsElite = KillsAsElite,
                KillsAsLegendary = KillsAsLegendary,
                Deaths = Deaths,
                DeathsFromChallengerVsChallenger = DeathsFromChallengerVsChallenger,
                DeathsAsVeteran = DeathsAsVeteran,
                DeathsAsElite = DeathsAsElite,
                DeathsAsLegendary = DeathsAsLegendary,
                Respawns = Respawns,
                CurrentStreak = CurrentStreak,
                BestStreak = BestStreak,
                WorstStreak = WorstStreak,
                ShotsFired = ShotsFired,
                ShotsHit = ShotsHit,
                ShotsHitHeadshot = ShotsHitHeadshot,
                ShotsHitFrontTopLeft = ShotsHitFrontTopLeft,
                ShotsHitFrontTopRight = ShotsHitFrontTopRight,
                ShotsHitFrontBottomLeft = ShotsHitFrontBottomLeft,
                ShotsHitFrontBottomRight = ShotsHitFrontBottomRight,
                ShotsHitBackLeft = ShotsHitBackLeft,
                ShotsHitBackRight = ShotsHitBackRight,
                ShotsHitChest = ShotsHitChest,
                ShotsHitGun = ShotsHitGun,
                TimesHitHeadshot = TimesHitHeadshot,
                TimesHitFrontTopLeft = TimesHitFrontTopLeft,
                TimesHitFrontTopRight = TimesHitFrontTopRight,
                TimesHitFrontBottomLeft = TimesHitFrontBottomLeft,
                TimesHitFrontBottomRight = TimesHitFrontBottomRight,
                TimesHitBackLeft = TimesHitBackLeft,
                TimesHitBackRight = TimesHitBackRight,
                TimesHitOperator = TimesHitOperator,
                TimesHitGun = TimesHitGun,
                TimesHitChest = TimesHitChest,
                TimesHit = TimesHit,
                Wins = Wins,
                Losses = Losses,
                TimePlayed = TimePlayed,
                TopPlayerFinishes = TopPlayerFinishes,
                Score = Score,
                ScoreFromBonus = ScoreFromBonus,
                KillsPerMinute = (double)KillsPerMinute,
                ScorePerMinute = (double)ScorePerMinute,
                ShotsHitBell = ShotsHitBell,
                ShotsHitDominationTakeovers = ShotsHitDominationTakeovers,
                ShotsHitWhackAMole = ShotsHitWhackAMole,
                ShotsHitReconCaptures = ShotsHitReconCaptures,
                ShotsHitPlatoonCaptures = ShotsHitPlatoonCaptures,
                ShotsHitRushCaptures = ShotsHitRushCaptures,
                ShotsHitHackerTakeovers = ShotsHitHackerTakeovers,
                LargestKillStreakBeforeHit = LargestKillStreakBeforeHit,               
            };
        }
    }
}
