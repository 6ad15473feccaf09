/*
 * Completes a StandardScore Alamo achievement, parented by AlamoDoYouReadMe, when the player
 * finishes as top player in an Alamo match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class AlamoMVP : MatchPlayerAchievementBase
    {
        public AlamoMVP(SessionMode sessionMode)
            : base(AchievementType.AlamoMvp,
                   AchievementCategoryType.Alamo,
                   DisplayResources.AlamoMvpDescription,
                   StandardScore,
                   AchievementType.AlamoDoYouReadMe,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Role and win are not checked here, so a top finish on any team qualifies as long as
            // the mode is Alamo.
            return gameMode == GameModeType.Alamo
                   && value.TopPlayerFinish;
        }
    }
}
