/*
 * Grants a StandardScore Alamo achievement, parented by AlamoDoYouReadMe, when a player on the
 * human team wins an Alamo match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class AlamoLoneStar : MatchPlayerAchievementBase
    {
        public AlamoLoneStar(SessionMode sessionMode)
            : base(AchievementType.AlamoLoneStar,
                   AchievementCategoryType.Alamo,
                   DisplayResources.AlamoLoneStarDescription,
                   StandardScore,
                   AchievementType.AlamoDoYouReadMe,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // All three conditions must hold, so a human team win in another game mode fails, and
            // so does an Alamo win in another role.
            return gameMode == GameModeType.Alamo
                   && value.RoleType == RoleType.HumanTeam
                   && value.Winner;
        }
    }
}
