/*
 * Checks an Infection achievement for an infected player who gets five kills after their first
 * death. CheckComplete tests the mode, the role and the Kills total before KillCheck scans the
 * events. The scan therefore runs only for infected players with at least five kills.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class InfectedPatientZero : MatchPlayerAchievementBase
    {
        public const int MinimalNumberOfKills = 5;

        public InfectedPatientZero(SessionMode sessionMode)
            : base(
                AchievementType.InfectedPatientZero,
                AchievementCategoryType.Infection,
                DisplayResources.InfectedPatientZeroDescription,
                10,
                AchievementType.InfectedMaster,
                sessionMode)
        {
        }

        public override bool CheckComplete(TransferModels.MatchPlayerTransportModel matchPlayer,
            GameModeType gameModeType)
        {
            return GameModeType.Infection.Equals(gameModeType)
                    && RoleType.Infected.Equals(matchPlayer.RoleType)
                    && matchPlayer.Kills >= MinimalNumberOfKills
                    && KillCheck(matchPlayer);
        }

        private bool KillCheck(TransferModels.MatchPlayerTransportModel matchPlayer)
        {
            // The earliest hit with WasKilled set gives the first death time. First() throws when
            // no such hit exists.
            var firstDeath = matchPlayer
                .MatchEventHits
                .Where(x => x.WasKilled)
                .OrderBy(x => x.SecondsFromStart)
                .First()
                .SecondsFromStart;

            // The comparison is strict, so kills in the same second as the first death are
            // excluded. Kills at 30, 70, 80, 95, 110 and 130 after a death at 60 count 6 and pass.
            var killCount = new MatchEventHitKillsForPlayer(matchPlayer.MatchTeam.Match.MatchTeams, matchPlayer.PlayerId)
                           .Count(x => x.SecondsFromStart > firstDeath);

            return killCount >= MinimalNumberOfKills;
        }
    }
}
