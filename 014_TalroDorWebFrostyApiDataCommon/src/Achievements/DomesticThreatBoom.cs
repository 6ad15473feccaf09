/*
 * Completes for a won DomesticThreat match played in the attacker role. It is filed under the
 * DomesticThreat category, with RampageBigBoom given as its parent achievement type.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class DomesticThreatBoom : MatchPlayerAchievementBase
    {
        public DomesticThreatBoom(SessionMode sessionMode)
            : base(AchievementType.DomesticThreatBoom, AchievementCategoryType.DomesticThreatGameAchievements, PelbeNo.Common.Languages.DisplayResources.DomesticThreatBoomDescription, 10, AchievementType.RampageBigBoom, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // All three conditions must hold, so a winning defender, or an attacker winning in
            // another mode, does not count.
            return gameMode == GameModeType.DomesticThreat && matchPlayer.RoleType == RoleType.Attacker && matchPlayer.Winner;
        }
    }
}
