/*
 * Awards a StandardScore Alamo achievement, under AlamoDoYouReadMe, to a human team player whose
 * largest kill streak in an Alamo match reaches five.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class AlamoSantaAnna : MatchPlayerAchievementBase
    {
        private const int MinimumKillStreak = 5;

        public AlamoSantaAnna(SessionMode sessionMode)
            : base(AchievementType.AlamoSantaAnna,
                   AchievementCategoryType.Alamo,
                   DisplayResources.AlamoSantaAnnaDescription,
                   StandardScore,
                   AchievementType.AlamoDoYouReadMe,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // This follows the same shape as the other streak checks with a lower threshold: a
            // streak of 5 passes, 4 fails, and winning the match is not required.
            return gameMode == GameModeType.Alamo
                   && value.RoleType == RoleType.HumanTeam
                   && value.LargestKillStreak >= MinimumKillStreak;
        }
    }
}
