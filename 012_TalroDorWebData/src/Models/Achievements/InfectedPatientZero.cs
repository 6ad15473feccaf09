/*
 * Completes a Zombies-mode achievement for a Zombie-role player who made at least five kills after
 * the time of their first death.
 */
using System.Linq;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class InfectedPatientZero : MatchPlayerAchievementBase
    {
        public const int MinimalNumberOfKills = 5;

        public InfectedPatientZero(Enums.SessionMode sessionMode) : base(AchievementType.InfectedPatientZero, 
            AchievementCategoryType.ZombieMode,
            DisplayResources.InfectedPatientZeroDescription,
            10, AchievementType.InfectedMaster, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            if (GameModeType.Zombies.Equals(gameModeType))
            {
                if (RoleType.Zombie.Equals(matchPlayer.RoleType) && matchPlayer.Kills >= MinimalNumberOfKills)
                {
                    return KillCheck(matchPlayer);
                }
            }

            return false;
        }

        private bool KillCheck(MatchPlayer matchPlayer)
        {
            // First throws when no hit in MatchEventHits has WasKilled set.
            var firstDeath = matchPlayer.MatchEventHits.Where(x => x.WasKilled).OrderBy(x => x.SecondsFromStart).First().SecondsFromStart;

            // Kills are gathered from every team of the match, and only those strictly after the
            // first death count. With a death at 60 s, kills at 60, 70, 80, 90, 100 and 110 s give
            // five.
            return new MatchEventHitKillsForPlayer(matchPlayer.MatchTeam.Match.MatchTeams, matchPlayer.PlayerId)
                .Count(x => x.SecondsFromStart > firstDeath) >= MinimalNumberOfKills;
        }
    }
}
