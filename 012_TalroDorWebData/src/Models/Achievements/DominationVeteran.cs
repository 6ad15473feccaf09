/*
 * Counts Domination wins across a player's match history. ApplyProgress stores the count in
 * CurrentValue, and CheckComplete succeeds once it reaches 10, the same 10 handed to the base
 * after 0. Tactical session mode picks the Tactical type and parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class DominationVeteran : MatchPlayerCollectionProgressAchievement
    {
        public DominationVeteran(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.DominationVeteranTactical : AchievementType.DominationVeteran, AchievementCategoryType.Domination, DisplayResources.DominationVeteranDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.DominationTactical : AchievementType.Domination, 0, 10, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Domination)
                return false;

            // Each match's own GameModeType filters the history, so wins in other modes never add
            // to the count.
            return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Domination && p.Winner) >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Domination && p.Winner);
        }
    }
}
