/*
 * Awards a standard-tier Alamo child achievement when a player in the challenger role is on the
 * winning side of an arcade match; kill counts and accuracy are not checked.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class AlamoLoneStar : MatchPlayerAchievementBase
    {
        public AlamoLoneStar(SessionMode sessionMode) : base(AchievementType.AlamoLoneStar, AchievementCategoryType.SinglePlayer, DisplayResources.AlamoLoneStarDescription, StandardScore, AchievementType.Alamo, sessionMode) { }
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode) => gameMode == GameModeType.FrostyArcade && value.RoleType == RoleType.ChallengerPlayer && value.Winner;
    }
}
