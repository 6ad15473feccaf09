/*
 * Completes when the game mode is SafeCracker and the player's TopPlayerFinish flag is set;
 * winning is not required.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SafeCrackerMvp : MatchPlayerAchievementBase
    {
        public SafeCrackerMvp(SessionMode sessionMode)
            : base(AchievementType.SafeCrackerMvp, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerMvpDescription,
            10, AchievementType.GameModeMatch, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            // The mode test short-circuits, so value is only read for SafeCracker.
            return mode == GameModeType.SafeCracker && value.TopPlayerFinish;
        }
    }
}
