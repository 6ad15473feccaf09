/*
 * Defines a single-match Sniper achievement, dependent on the Sniper achievement, earned by a long
 * unbroken run of kills in one match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SniperSittingDucks : MatchPlayerAchievementBase
    {
        public SniperSittingDucks(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.SniperSittingDucks,
                  achievementCategoryType: AchievementCategoryType.Sniper,
                  description: DisplayResources.SniperSittingDucksDescription,
                  achievementValue: DefaultAchievementValue,
                  dependencyType: AchievementType.Sniper,
                  sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// True in Sniper mode when LargestKillStreak is at least 10. A streak of exactly 10
        /// passes, and winning is not required.
        /// </summary>
        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            return gameMode == GameModeType.Sniper && value.LargestKillStreak >= 10;
        }
    }
}
