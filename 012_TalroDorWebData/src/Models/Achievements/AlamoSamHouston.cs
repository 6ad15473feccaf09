/*
 * Awards a StandardScore Alamo achievement, under AlamoDoYouReadMe, to a human right synergy team
 * player whose largest kill streak in an Alamo match reaches ten.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class AlamoSamHouston : MatchPlayerAchievementBase
    {
        private const int MinimumKillStreak = 10;

        public AlamoSamHouston(SessionMode sessionMode)
            : base(AchievementType.AlamoSamHouston,
                   AchievementCategoryType.Alamo,
                   DisplayResources.AlamoSamHoustonDescription,
                   StandardScore,
                   AchievementType.AlamoDoYouReadMe,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // The check uses the streak, not total kills, so 30 kills with a best streak of 9
            // fails, while a streak of exactly 10 passes.
            return gameMode == GameModeType.Alamo
                   && value.RoleType == RoleType.HumanRightTeamSynergy
                   && value.LargestKillStreak >= MinimumKillStreak;
        }
    }
}
