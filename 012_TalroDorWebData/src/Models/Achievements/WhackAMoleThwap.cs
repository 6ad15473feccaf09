/*
 * Tracks a player's overall Whack-a-Mole hits from their GlobalPlayerRanking, using one threshold
 * of 10 as both the progress goal and the completion mark.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class WhackAMoleThwap : GlobalPlayerRankingProgressAchievement
    {
        /// <summary>
        /// Passed to the base as the goal and also used by CheckComplete, so changing it moves
        /// both.
        /// </summary>
        private const int ShotsThreshold = 10;

        public WhackAMoleThwap(SessionMode sessionMode)
              : base(achievementType: AchievementType.WhackAMoleThwap,
                     achievementCategoryType: AchievementCategoryType.WhackAMole,
                     description: DisplayResources.WhackAMoleThwapDescription,
                     achievementValue: DefaultAchievementValue,
                     dependency: AchievementType.WhackAMole,
                     currentValue: 0,
                     goal: ShotsThreshold,
                     sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(GlobalPlayerRanking value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.WhackAMole)
                return false;

            return value.ShotsHitWhackAMole >= ShotsThreshold;
        }

        public override void ApplyProgress(GlobalPlayerRanking currentValue)
        {
            // Copies the ranking total as-is, so it can exceed the goal, for example 14 against a
            // goal of 10. It replaces the old value rather than adding to it.
            CurrentValue = currentValue.ShotsHitWhackAMole;
        }
    }
}
