/*
 * Awards a hard-tier (20 point) Alamo child achievement for an arcade match played in the veteran
 * role with a largest kill streak of at least 16 and an accuracy of at least 75.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class AlamoDavyCrockett : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Compared directly with MatchPlayerTransportModel.Accuracy, so both must be on the same
        /// scale.
        /// </summary>
        private const double MinimumAccuracy = 75;
        private const int MinimumKillStreak = 16;

        public AlamoDavyCrockett(SessionMode sessionMode) : base(AchievementType.AlamoDavyCrockett, AchievementCategoryType.SinglePlayer, DisplayResources.AlamoDavyCrockettDescription, HardScore, AchievementType.Alamo, sessionMode) { }
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode) => 
            gameMode == GameModeType.FrostyArcade && value.RoleType == RoleType.VeteranPlayer && value.LargestKillStreak >= MinimumKillStreak && value.Accuracy >= MinimumAccuracy;
    }
}
