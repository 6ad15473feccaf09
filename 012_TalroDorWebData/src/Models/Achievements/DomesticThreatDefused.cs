/*
 * Awards a Domestic Threat achievement to a winning Alpha-role player. The type is fixed, and the
 * parent is DomesticThreatTactical regardless of session mode, which is only passed through to the
 * base.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class DomesticThreatDefused : MatchPlayerAchievementBase
    {
        public DomesticThreatDefused(SessionMode sessionMode) : base(AchievementType.DomesticThreatDefused, AchievementCategoryType.DomesticThreat, DisplayResources.DomesticThreatDefusedDescription, 10, AchievementType.DomesticThreatTactical, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            return gameMode == GameModeType.DomesticThreat && matchPlayer.RoleType == RoleType.Alpha && matchPlayer.Winner;
        }
    }
}
