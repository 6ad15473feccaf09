/*
 * Counts Elimination wins in a player's match history. ApplyProgress keeps the tally in
 * CurrentValue, and CheckComplete passes once it reaches 10, the figure also passed to the base
 * after 0. Tactical session mode picks the Tactical type and Tactical parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class EliminationVeteran : MatchPlayerCollectionProgressAchievement
    {
        public EliminationVeteran(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.EliminationVeteranTactical : AchievementType.EliminationVeteran, AchievementCategoryType.Elimination, DisplayResources.EliminationVeteranDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.EliminationTactical : AchievementType.Elimination, 0, 10, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Elimination)
                return false;

            // The gameMode argument and each match's own GameModeType must both be Elimination; 10
            // Elimination wins among 15 matches pass, and 9 fail.
            return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Elimination && p.Winner) >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Elimination && p.Winner);
        }
    }
}
