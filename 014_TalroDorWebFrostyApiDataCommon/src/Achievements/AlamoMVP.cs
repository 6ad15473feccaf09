/*
 * Awards a standard-tier Alamo child achievement whenever the player's TopPlayerFinish flag is set
 * for an arcade match, in any role and whether or not they won.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class AlamoMVP : MatchPlayerAchievementBase
    {
        public AlamoMVP(SessionMode sessionMode) : base(AchievementType.AlamoMvp, AchievementCategoryType.SinglePlayer, DisplayResources.AlamoMvpDescription, StandardScore, AchievementType.Alamo, sessionMode) { }
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode) => gameMode == GameModeType.FrostyArcade && value.TopPlayerFinish;
    }
}
