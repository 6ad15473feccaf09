/*
 * Defines a single-match Terminator achievement, dependent on the Terminator achievement, earned
 * by finishing a Terminator match without dying.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TerminatorComeWithMe : MatchPlayerAchievementBase
    {
        public TerminatorComeWithMe(SessionMode sessionMode)
            : base(
                achievementType: AchievementType.TerminatorComeWithMe,
                achievementCategoryType: AchievementCategoryType.Terminator,
                description: DisplayResources.TerminatorComeWithMeDescription,
                achievementValue: DefaultAchievementValue,
                dependencyType: AchievementType.Terminator,
                sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// Requires Deaths to be exactly 0. Any role and any result qualifies, so a losing player
        /// with no deaths still earns it.
        /// </summary>
        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            return GameModeType.Terminator.Equals(gameMode) && value.Deaths.Equals(0);
        }
    }
}
