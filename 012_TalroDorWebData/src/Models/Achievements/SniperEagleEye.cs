/*
 * Defines a single-match Sniper achievement, dependent on the Sniper achievement, earned by a
 * winning player who reaches a high kill total.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SniperEagleEye : MatchPlayerAchievementBase
    {
        public SniperEagleEye(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.SniperEagleEye,
                  achievementCategoryType: AchievementCategoryType.Sniper,
                  description: DisplayResources.SniperEagleEyeDescription,
                  achievementValue: DefaultAchievementValue,
                  dependencyType: AchievementType.Sniper,
                  sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// True only in Sniper mode for a winner with at least 20 kills. A win with 19 kills fails,
        /// and so does a loss with 30 kills.
        /// </summary>
        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            return gameMode == GameModeType.Sniper && value.Winner && value.Kills >= 20;
        }
    }
}
