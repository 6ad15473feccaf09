/*
 * Completes for a won DomesticThreat match played in the defender role. It is filed under the
 * DomesticThreat category, with RampageBigBoom given as its parent achievement type.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class DomesticThreatDefused : MatchPlayerAchievementBase
    {
        public DomesticThreatDefused(SessionMode sessionMode)
            : base(AchievementType.DomesticThreatDefused, AchievementCategoryType.DomesticThreatGameAchievements, PelbeNo.Common.Languages.DisplayResources.DomesticThreatDefusedDescription, 10, AchievementType.RampageBigBoom, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // All three conditions must hold, so a winning attacker, or a defender winning in
            // another mode, does not count.
            return gameMode == GameModeType.DomesticThreat && matchPlayer.RoleType == RoleType.Defender && matchPlayer.Winner;
        }
    }
}
