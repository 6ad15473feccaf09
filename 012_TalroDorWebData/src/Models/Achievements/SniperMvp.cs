/*
 * Defines a single-match Sniper achievement, dependent on the Sniper achievement, earned by
 * finishing as the match's top player.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SniperMvp : MatchPlayerAchievementBase
    {
        public SniperMvp(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.SniperMvp,
                  achievementCategoryType: AchievementCategoryType.Sniper,
                  description: DisplayResources.SniperMvpDescription,
                  achievementValue: DefaultAchievementValue,
                  dependencyType: AchievementType.Sniper,
                  sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// The mode comes from the gameMode argument. Any top finish in Sniper counts, with no
        /// check on winning or kills.
        /// </summary>
        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            return gameMode == GameModeType.Sniper && value.TopPlayerFinish;
        }
    }
}
