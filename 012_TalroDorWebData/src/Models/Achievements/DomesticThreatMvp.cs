/*
 * Awards a Domestic Threat achievement when the player has the top finish in the match, win or
 * lose. The parent is DomesticThreatTactical whatever session mode is passed.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class DomesticThreatMvp : MatchPlayerAchievementBase
    {
        public DomesticThreatMvp(SessionMode sessionMode) : base(AchievementType.DomesticThreatMvp, AchievementCategoryType.DomesticThreat, DisplayResources.DomesticThreatMvpDescription, 10, AchievementType.DomesticThreatTactical, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            return gameMode == GameModeType.DomesticThreat && value.TopPlayerFinish;
        }
    }
}
