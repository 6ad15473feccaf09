/*
 * Decides a challenge that needs at least ten kills within some 60-second span on veteran
 * difficulty, by scanning this player's killing hits gathered from the whole match.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeDueProcessWithABullet : MatchPlayerAchievementBase
    {
        private const int MinimumKills = 10;
        private const int KillDurationInSeconds = 60;

        public ChallengeDueProcessWithABullet(SessionMode sessionMode) : base(AchievementType.ChallengeDueProcessWithABullet, AchievementCategoryType.Challenge, DisplayResources.ChallengeDueProcessWithABulletDescription, 20, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // A cheap reject before walking the hits, since fewer than ten total kills can never
            // fill a window.
            if (!matchPlayer.DifficultyFlag.IsVeteran() || matchPlayer.Kills < MinimumKills)
            {
                return false;
            }

            // Hits hang off each match player, so every team is flattened to reach all hits, which
            // are then filtered to kills by this shooter.
            var players = matchPlayer.MatchTeam.Match.MatchTeams.SelectMany(t => t.MatchPlayers).SelectMany(x => x.MatchEventHits);
            var playerKillHits = players.Where(x => x.ShooterMatchPlayerId == matchPlayer.PlayerId && x.WasKilled).ToList();

            var kills = matchPlayer.Kills;
            foreach (var hit in playerKillHits.OrderBy(x => x.SecondsFromStart))
            {
                var firstKillSecondsFromStart = hit.SecondsFromStart;

                var maxKillEndSeconds = firstKillSecondsFromStart + KillDurationInSeconds;
                // The window is inclusive at both ends, so a first kill at 30s counts every kill
                // from 30s through 90s.
                var killStreakKills = playerKillHits.Count(x => x.SecondsFromStart <= maxKillEndSeconds && x.SecondsFromStart >= firstKillSecondsFromStart);
                if (killStreakKills >= MinimumKills)
                {
                    return true;
                }

                // Each failed start leaves one fewer kill to begin a later window: with Kills 12,
                // windows at the first three kills are tried, then 9 < 10 ends the scan.
                kills -= 1;
                if (kills < MinimumKills)
                {
                    return false;
                }
            }

            return false;
        }
    }
}
