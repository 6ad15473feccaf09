/*
 * Counts Domestic Threat wins in a player's match history. ApplyProgress writes the count to
 * CurrentValue, and CheckComplete passes at 10, matching the 10 given to the base after 0. The
 * type and parent are fixed, with DomesticThreatTactical as parent in either session mode.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class DomesticThreatVeteran : MatchPlayerCollectionProgressAchievement
    {
        public DomesticThreatVeteran(SessionMode sessionMode) : base(AchievementType.DomesticThreatVeteran, AchievementCategoryType.DomesticThreat, DisplayResources.DomesticThreatVeteranDescription, 10, AchievementType.DomesticThreatTactical, 0, 10, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            if (gameMode != GameModeType.DomesticThreat)
                return false;

            // A call for another mode returns false even if the history already holds 10 such
            // wins.
            return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.DomesticThreat && p.Winner) >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.DomesticThreat && p.Winner);
        }
    }
}
