/*
 * Awards an Elimination achievement to every player on the winning side of an Elimination match.
 * Tactical session mode picks the Tactical type and Tactical parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class EliminationVictory : MatchPlayerAchievementBase
    {
        public EliminationVictory(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.EliminationVictoryTactical : AchievementType.EliminationVictory, AchievementCategoryType.Elimination, DisplayResources.EliminationVictoryDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.EliminationTactical : AchievementType.Elimination, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // Other modes return false here, so Winner is read only for Elimination matches.
            if (gameMode != GameModeType.Elimination)
                return false;

            return matchPlayer.Winner;
        }
    }
}
