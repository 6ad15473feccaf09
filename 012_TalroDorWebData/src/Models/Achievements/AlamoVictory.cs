/*
 * Completes a StandardScore Alamo achievement, parented by AlamoDoYouReadMe, whenever the player's
 * Winner flag is set in an Alamo match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class AlamoVictory : MatchPlayerAchievementBase
    {
        public AlamoVictory(SessionMode sessionMode)
            : base(AchievementType.AlamoVictory,
                   AchievementCategoryType.Alamo,
                   DisplayResources.AlamoVictoryDescription,
                   StandardScore,
                   AchievementType.AlamoDoYouReadMe,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Unlike AlamoLoneStar and AlamoRemember, this checks no role, so a win in any role
            // qualifies.
            return gameMode == GameModeType.Alamo
                   && value.Winner;
        }
    }
}
