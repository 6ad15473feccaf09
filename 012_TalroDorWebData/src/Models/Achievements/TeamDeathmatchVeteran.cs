/*
 * Counts TeamDeathmatch wins across a player's match history. ApplyProgress writes the count into
 * CurrentValue, and CheckComplete reports completion at ten or more, in line with the 0 to 10
 * range given to the base. Tactical sessions use TeamDeathmatch identifiers and other session
 * modes use TeamCombat ones.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using System.Collections.Generic;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TeamDeathmatchVeteran : MatchPlayerCollectionProgressAchievement
    {
        public TeamDeathmatchVeteran(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchVeteran : AchievementType.TeamCombatVeteran, sessionMode == SessionMode.Tactical ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat, sessionMode == SessionMode.Tactical ? DisplayResources.TeamDeathmatchVeteranDescription : DisplayResources.TeamCombatVeteranDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchRespawn : AchievementType.TeamCombatRespawn, 0, 10, sessionMode)
        { }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            // Completion is only evaluated while the current mode is TeamDeathmatch.
            if (mode != GameModeType.TeamDeathmatch)
                return false;

            // Each element's own match mode is tested as well. An empty sequence counts 0, and
            // exactly ten qualifying wins meets the threshold.
            var count = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.TeamDeathmatch && p.Winner);

            return count >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Uses the same filter as CheckComplete, so the stored progress and the completion
            // test agree.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.TeamDeathmatch && p.Winner);
        }
    }
}
