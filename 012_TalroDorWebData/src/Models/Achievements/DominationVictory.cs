/*
 * Awards a Domination achievement to every player on the winning side of a Domination match.
 * Tactical session mode picks the Tactical type and Tactical parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class DominationVictory : MatchPlayerAchievementBase
    {
        public DominationVictory(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.DominationVictoryTactical : AchievementType.DominationVictory, AchievementCategoryType.Domination, DisplayResources.DominationVictoryDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.DominationTactical : AchievementType.Domination, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // Any other mode returns false before Winner is read, so a win in another mode never
            // counts here.
            if (gameMode != GameModeType.Domination)
                return false;

            return matchPlayer.Winner;
        }
    }
}
