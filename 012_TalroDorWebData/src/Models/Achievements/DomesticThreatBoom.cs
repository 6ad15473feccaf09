/*
 * Awards a Domestic Threat achievement to a winning Bravo-role player. The type is fixed, and the
 * parent is DomesticThreatTactical whatever the session mode; the session mode is only passed
 * through to the base.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class DomesticThreatBoom : MatchPlayerAchievementBase
    {
        public DomesticThreatBoom(SessionMode sessionMode) : base(AchievementType.DomesticThreatBoom, AchievementCategoryType.DomesticThreat, DisplayResources.DomesticThreatBoomDescription, 10, AchievementType.DomesticThreatTactical, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            return gameMode == GameModeType.DomesticThreat && matchPlayer.RoleType == RoleType.Bravo && matchPlayer.Winner;
        }
    }
}
