/*
 * Defines a single-match Whack-a-Mole achievement, dependent on the Whack-a-Mole achievement,
 * earned by finishing as the match's top player.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class WhackAMoleMvp : MatchPlayerAchievementBase
    {
        public WhackAMoleMvp(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.WhackAMoleMvp,
                  achievementCategoryType: AchievementCategoryType.WhackAMole,
                  description: DisplayResources.WhackAMoleMvpDescription,
                  achievementValue: DefaultAchievementValue,
                  dependencyType: AchievementType.WhackAMole,
                  sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Any other mode returns false before the player is read. In Whack-a-Mole only
            // TopPlayerFinish matters.
            if (gameMode != GameModeType.WhackAMole)
                return false;

            return value.TopPlayerFinish;
        }
    }
}
