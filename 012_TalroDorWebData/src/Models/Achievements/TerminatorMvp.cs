/*
 * Defines a single-match Terminator achievement, dependent on the Terminator achievement, earned
 * by finishing as the match's top player.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TerminatorMvp : MatchPlayerAchievementBase
    {
        public TerminatorMvp(SessionMode sessionMode)
            : base(
                achievementType: AchievementType.TerminatorMvp,
                achievementCategoryType: AchievementCategoryType.Terminator,
                description: DisplayResources.TerminatorMvpDescription,
                achievementValue: DefaultAchievementValue,
                dependencyType: AchievementType.Terminator,
                sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// Only the gameModeType argument and TopPlayerFinish are read, so the player's role and
        /// whether they won make no difference.
        /// </summary>
        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            return GameModeType.Terminator.Equals(gameModeType) && matchPlayer.TopPlayerFinish;
        }
    }
}
