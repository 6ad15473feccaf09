/*
 * Tracks the team deathmatch veteran achievement over a player's history. ApplyProgress stores the
 * count of TeamDeathmatch wins in CurrentValue. CheckComplete grants the achievement once that
 * count reaches 10 while a TeamDeathmatch match is evaluated. Outside Live, the TeamCombat
 * identifiers are used.
 */
using System.Collections.Generic;
using System.Linq;

using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class TeamDeathmatchVeteran : MatchPlayerCollectionProgressAchievement
    {
        public TeamDeathmatchVeteran (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchVeteran : AchievementType.TeamCombatVeteran,
                        sessionMode == SessionMode.Live ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat,
                        sessionMode == SessionMode.Live ? DisplayResources.TeamDeathmatchVeteranDescription : DisplayResources.TeamCombatVeteranDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchMatchPlayed : AchievementType.TeamCombatMatchPlayed,
                        0,
                        10,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            // Each entry is filtered by its own match's mode. With 10 TeamDeathmatch wins and 5
            // wins in other modes, the count is 10 and the check passes.
            return gameMode == GameModeType.TeamDeathmatch ? playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.TeamDeathmatch && p.Winner) >= 10 : false;
        }

        public override void ApplyProgress (IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            // Uses the same filter as CheckComplete, recomputed from the full sequence on each
            // call and not capped.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.TeamDeathmatch && p.Winner);
        }
    }
}
