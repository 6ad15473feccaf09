/*
 * Awards a HardScore Alamo achievement, under the AlamoDoYouReadMe parent, to a human left team
 * player whose largest kill streak and accuracy both reach fixed minimums in an Alamo match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class AlamoDavyCrockett : MatchPlayerAchievementBase
    {
        private const double MinimumAccuracy = 75;
        private const int MinimumKillStreak = 16;

        public AlamoDavyCrockett(SessionMode sessionMode)
            : base(AchievementType.AlamoDavyCrockett,
                   AchievementCategoryType.Alamo,
                   DisplayResources.AlamoDavyCrockettDescription,
                   HardScore,
                   AchievementType.AlamoDoYouReadMe,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // The checks use >=, so a streak of 16 with accuracy of 75 passes, while a streak of
            // 15 fails however high the accuracy.
            return gameMode == GameModeType.Alamo
                   && value.RoleType == RoleType.HumanLeftTeam
                   && value.LargestKillStreak >= MinimumKillStreak
                   && value.Accuracy >= MinimumAccuracy;
        }
    }
}
