/*
 * Awards a standard-tier Alamo child achievement for any arcade match the player wins, in any role
 * and with no other performance condition.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class AlamoVictory : MatchPlayerAchievementBase
    {
        public AlamoVictory(SessionMode sessionMode) : base(AchievementType.AlamoVictory, AchievementCategoryType.SinglePlayer, DisplayResources.AlamoVictoryDescription, StandardScore, AchievementType.Alamo, sessionMode) { }
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode) => gameMode == GameModeType.FrostyArcade && value.Winner;
    }
}
