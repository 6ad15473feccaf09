/*
 * Defines a single-match Sniper achievement, dependent on the Sniper achievement, earned when the
 * player's SniperRating for the match reaches a fixed mark.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SniperRobbinHood : MatchPlayerAchievementBase
    {
        public SniperRobbinHood(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.SniperRobbinHood,
                  achievementCategoryType: AchievementCategoryType.Sniper,
                  description: DisplayResources.SniperRobbinHoodDescription,
                  achievementValue: DefaultAchievementValue,
                  dependencyType: AchievementType.Sniper,
                  sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// Needs Sniper mode and a SniperRating of 500 or more. A rating of 499 fails and 500
        /// passes, whether or not the player won.
        /// </summary>
        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            return gameMode == GameModeType.Sniper && value.SniperRating >= 500;
        }
    }
}
