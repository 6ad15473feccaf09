/*
 * Awards a standard-tier Alamo child achievement for winning an arcade match in either the veteran
 * or the solo role; a win in the challenger role does not count.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class AlamoRemember : MatchPlayerAchievementBase
    {
        public AlamoRemember(SessionMode sessionMode) : base(AchievementType.AlamoRemember, AchievementCategoryType.SinglePlayer, DisplayResources.AlamoRememberDescription, StandardScore, AchievementType.Alamo, sessionMode) { }
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode) => gameMode == GameModeType.FrostyArcade && (value.RoleType == RoleType.VeteranPlayer || value.RoleType == RoleType.Solo) && value.Winner;
    }
}
