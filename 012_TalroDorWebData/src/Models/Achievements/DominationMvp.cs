/*
 * Awards a Domination achievement when the player has the top finish in a Domination match,
 * regardless of the result. Tactical session mode picks the Tactical type and Tactical parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class DominationMvp : MatchPlayerAchievementBase
    {
        public DominationMvp(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.DominationMvpTactical : AchievementType.DominationMvp, AchievementCategoryType.Domination, DisplayResources.DominationMvpDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.DominationTactical : AchievementType.Domination, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // TopPlayerFinish is read only after the mode check succeeds.
            return gameMode == GameModeType.Domination && value.TopPlayerFinish;
        }
    }
}
