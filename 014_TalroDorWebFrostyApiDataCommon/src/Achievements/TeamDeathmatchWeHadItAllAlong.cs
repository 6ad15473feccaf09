/*
 * Grants the we-had-it-all-along achievement for a TeamDeathmatch win by exactly one kill. The
 * player's team kill total is compared with that of the first other team that has a member in the
 * Player role.
 */
using System.Linq;


using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class TeamDeathmatchWeHadItAllAlong : MatchPlayerAchievementBase
    {
        public TeamDeathmatchWeHadItAllAlong (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchWeHadItAllAlong : AchievementType.TeamCombatWeHadItAllAlong,
                        sessionMode == SessionMode.Live ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat,
                        sessionMode == SessionMode.Live ? DisplayResources.TeamDeathmatchWeHadItAllAlongDescription : DisplayResources.TeamCombatWeHadItAllAlongDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchMatchPlayed : AchievementType.TeamCombatMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
           
            if (gameMode != GameModeType.TeamDeathmatch || matchPlayer.Winner == false)
                return false;

            // Teams are matched by Id against the player's MatchTeamId. Teams without any
            // Player-role member are skipped, and if none is left the check fails.
            var otherTeam = matchPlayer.MatchTeam.Match.MatchTeams.FirstOrDefault(mt => mt.Id != matchPlayer.MatchTeamId && mt.MatchPlayers.Any(mp => mp.RoleType == RoleType.Player));
            if (otherTeam == null)
                return false;

            // For example, 25 kills against 24 qualifies, while 25 against 23 does not.
            return (matchPlayer.MatchTeam.Kills - otherTeam.Kills) == 1;
        }
    }
}
