/*
 * Defines a single-match Terminator achievement, dependent on the Terminator achievement, earned
 * by winning a Terminator match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TerminatorVictory : MatchPlayerAchievementBase
    {
        public TerminatorVictory(SessionMode sessionMode)
            : base(
                achievementType: AchievementType.TerminatorVictory,
                achievementCategoryType: AchievementCategoryType.Terminator,
                description: DisplayResources.TerminatorVictoryDescription,
                achievementValue: DefaultAchievementValue,
                dependencyType: AchievementType.Terminator,
                sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// Reads only the gameModeType argument and Winner, so either role can earn it and kills do
        /// not matter.
        /// </summary>
        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            return GameModeType.Terminator.Equals(gameModeType) && matchPlayer.Winner;
        }
    }
}
