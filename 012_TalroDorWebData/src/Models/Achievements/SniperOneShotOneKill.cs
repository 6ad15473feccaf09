/*
 * Defines a single-match Sniper achievement worth MoreAchievementValue rather than the default. It
 * needs a win with at least 10 kills and an Accuracy of at least MinimumAccuracy.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SniperOneShotOneKill : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Compared with &gt;=, so Accuracy must reach 100 or more; 99.9 fails.
        /// </summary>
        private const double MinimumAccuracy = 100;

        public SniperOneShotOneKill(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.SniperOneShotOneKill,
                  achievementCategoryType: AchievementCategoryType.Sniper,
                  description: DisplayResources.SniperOneShotOneKillDescription,
                  achievementValue: MoreAchievementValue,
                  dependencyType: AchievementType.Sniper,
                  sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// All four conditions must hold. A win with 12 kills at Accuracy 100 passes, but the same
        /// result with 9 kills fails.
        /// </summary>
        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            return gameMode == GameModeType.Sniper && value.Accuracy >= MinimumAccuracy &&
                     value.Kills >= 10 && value.Winner;
        }
    }
}
