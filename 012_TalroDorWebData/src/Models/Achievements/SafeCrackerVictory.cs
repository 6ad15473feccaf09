/*
 * Completes for any winner when the gameMode argument is SafeCracker; the argument, not the match
 * record, decides the mode.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SafeCrackerVictory : MatchPlayerAchievementBase
    {
        public SafeCrackerVictory(SessionMode sessionMode)
            : base(AchievementType.SafeCrackerVictory, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerVictoryDescription,
            10, AchievementType.GameModeMatch, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            return gameMode == GameModeType.SafeCracker && value.Winner;
        }
    }
}
