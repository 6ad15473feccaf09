/*
 * Defines a single-match Whack-a-Mole achievement, dependent on the Whack-a-Mole achievement,
 * earned when the player's own ShotsHitWhackAMole reaches a small fixed count.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class WhackAMoleMoleyMoleyMoley : MatchPlayerAchievementBase
    {
        public WhackAMoleMoleyMoleyMoley(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.WhackAMoleMoleyMoleyMoley,
                  achievementCategoryType: AchievementCategoryType.WhackAMole,
                  description: DisplayResources.WhackAMoleMoleyMoleyMoleyDescription,
                  achievementValue: DefaultAchievementValue,
                  dependencyType: AchievementType.WhackAMole,
                  sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.WhackAMole)
                return false;

            // Three or more hits pass regardless of the result: 2 fails and 3 passes. The team
            // total is not consulted.
            var threshold = 3;
            return matchPlayer.ShotsHitWhackAMole >= threshold;
        }
    }
}
