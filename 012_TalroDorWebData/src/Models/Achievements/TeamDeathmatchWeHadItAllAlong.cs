/*
 * Completes for a TeamDeathmatch winner whose team finished exactly one kill ahead of an opposing
 * team. That opponent is the first other team in the match with at least one player in the
 * Spectator role.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TeamDeathmatchWeHadItAllAlong : MatchPlayerAchievementBase
    {
        public TeamDeathmatchWeHadItAllAlong(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchWeHadItAllAlong : AchievementType.TeamCombatWeHadItAllAlong, sessionMode == SessionMode.Tactical ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat, sessionMode == SessionMode.Tactical ? DisplayResources.TeamDeathmatchWeHadItAllAlongDescription : DisplayResources.TeamCombatWeHadItAllAlongDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchRespawn : AchievementType.TeamCombatRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            // Non-winners and other modes are rejected before the match's teams are searched.
            if (mode != GameModeType.TeamDeathmatch || !matchPlayer.Winner)
                return false;

            // Picks the first team whose Id differs from the player's MatchTeamId and that lists
            // any player in the Spectator role; no other opposing team is compared.
            var losingMatchTeams = matchPlayer.MatchTeam.Match.MatchTeams.FirstOrDefault(mt => mt.Id != matchPlayer.MatchTeamId &&
                                                                                                   mt.MatchPlayers.Any(mp => mp.RoleType == RoleType.Spectator));

            // If no such team exists there is nothing to compare against, so the check fails.
            if (losingMatchTeams == null)
                return false;

            // Example: 25 kills against 24 gives 1 and completes; 25 against 23, or a tie, does
            // not.
            return matchPlayer.MatchTeam.Kills - losingMatchTeams.Kills == 1;
        }
    }
}
