/*
 * Defines a single-match Whack-a-Mole achievement, dependent on the Whack-a-Mole achievement,
 * earned by winning a match without landing a hit.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class WhackAMoleOutOfWhack : MatchPlayerAchievementBase
    {
        public WhackAMoleOutOfWhack(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.WhackAMoleOutOfWhack,
                  achievementCategoryType: AchievementCategoryType.WhackAMole,
                  description: DisplayResources.WhackAMoleOutOfWhackDescription,
                  achievementValue: DefaultAchievementValue,
                  dependencyType: AchievementType.WhackAMole,
                  sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.WhackAMole)
                return false;

            // Both must hold. A winner with ShotsHitWhackAMole of exactly 0 passes, while a winner
            // with one hit, or a loser with none, fails.
            return matchPlayer.Winner && matchPlayer.ShotsHitWhackAMole == 0;
        }
    }
}
