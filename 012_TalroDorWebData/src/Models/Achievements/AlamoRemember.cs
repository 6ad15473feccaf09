/*
 * Completes a StandardScore Alamo achievement, parented by AlamoDoYouReadMe, when a player on the
 * human left team or the human right synergy team wins an Alamo match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class AlamoRemember : MatchPlayerAchievementBase
    {
        public AlamoRemember(SessionMode sessionMode)
            : base(AchievementType.AlamoRemember,
                   AchievementCategoryType.Alamo,
                   DisplayResources.AlamoRememberDescription,
                   StandardScore,
                   AchievementType.AlamoDoYouReadMe,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // The early returns reject one condition at a time: first the wrong game mode, then a
            // role outside the two accepted ones. Only after both pass does the win flag decide.
            if (gameMode != GameModeType.Alamo)
            {
                return false;
            }
            if (value.RoleType != RoleType.HumanLeftTeam && value.RoleType != RoleType.HumanRightTeamSynergy)
            {
                return false;
            }

            return value.Winner;
        }
    }
}
