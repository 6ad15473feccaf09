/*
 * Defines a single-match Sniper achievement, dependent on the Sniper achievement, earned simply by
 * winning a Sniper match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SniperVictory : MatchPlayerAchievementBase
    {
        public SniperVictory(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.SniperVictory,
                  achievementCategoryType: AchievementCategoryType.Sniper,
                  description: DisplayResources.SniperVictoryDescription,
                  achievementValue: DefaultAchievementValue,
                  dependencyType: AchievementType.Sniper,
                  sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// Only the gameMode argument and the Winner flag are read; kills, accuracy and rating play
        /// no part.
        /// </summary>
        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            return gameMode == GameModeType.Sniper && matchPlayer.Winner;
        }
    }
}
