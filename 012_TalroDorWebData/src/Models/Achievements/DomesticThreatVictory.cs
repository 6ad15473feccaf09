/*
 * Awards a Domestic Threat achievement to any player on the winning side. The achievement type is
 * fixed, and its parent is DomesticThreatTactical whatever session mode is passed.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class DomesticThreatVictory : MatchPlayerAchievementBase
    {
        public DomesticThreatVictory(SessionMode sessionMode) : base(AchievementType.DomesticThreatVictory, AchievementCategoryType.DomesticThreat, DisplayResources.DomesticThreatVictoryDescription, 10, AchievementType.DomesticThreatTactical, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.DomesticThreat)
                return false;

            // No role or stat test applies here.
            return matchPlayer.Winner;
        }
    }
}
