/*
 * Awards an Elimination achievement when the player has the top finish in an Elimination match,
 * whether or not their side won. Tactical session mode picks the Tactical type and parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class EliminationMvp : MatchPlayerAchievementBase
    {
        public EliminationMvp(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.EliminationMvpTactical : AchievementType.EliminationMvp, AchievementCategoryType.Elimination, DisplayResources.EliminationMvpDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.EliminationTactical : AchievementType.Elimination, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // The mode test comes first, so the flag is not read for other modes.
            return gameMode == GameModeType.Elimination && value.TopPlayerFinish;
        }
    }
}
