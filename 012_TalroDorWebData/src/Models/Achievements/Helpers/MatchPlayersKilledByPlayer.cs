/*
 * Enumerates, across the given teams, the match players who have at least one hit recorded as a
 * kill with the given id as shooter. Each team's players are filtered lazily on every enumeration,
 * and a player with several such hits is still yielded once per team, since Any stops at the first
 * match.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.Models.Achievements.Helpers
{
    public class MatchPlayersKilledByPlayer : IEnumerable<MatchPlayer>
    {
        private readonly IEnumerable<MatchTeam> _matchTeams;
        /// <summary>
        /// Compared against each hit's ShooterMatchPlayerId.
        /// </summary>
        private readonly int _playerId;

        public MatchPlayersKilledByPlayer(IEnumerable<MatchTeam> matchTeams, int playerId)
        {
            _matchTeams = matchTeams;
            _playerId = playerId;
        }

        public IEnumerator<MatchPlayer> GetEnumerator()
        {
            return _matchTeams.SelectMany(MatchPlayersFromMatchTeamWhereKilledByPlayerId).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Public and static so a single hit can be tested elsewhere; a hit counts only when
        /// WasKilled is set and the shooter id equals playerId.
        /// </summary>
        public static bool MatchEventHitIsKillAndShooterIsPlayer(MatchEventHit matchEventHit, int playerId)
        {
            return matchEventHit.WasKilled && playerId.Equals(matchEventHit.ShooterMatchPlayerId);
        }

        private bool MatchEventHitIsKillAndShooterIsPlayer(MatchEventHit matchEventHit)
        {
            return MatchEventHitIsKillAndShooterIsPlayer(matchEventHit, _playerId);
        }

        private IEnumerable<MatchPlayer> MatchPlayersFromMatchTeamWhereKilledByPlayerId(MatchTeam matchTeam)
        {
            return matchTeam.MatchPlayers.Where(MatchPlayersKilledByPlayerId);
        }

        /// <summary>
        /// Scans the candidate's own MatchEventHits collection for a qualifying kill hit.
        /// </summary>
        private bool MatchPlayersKilledByPlayerId(MatchPlayer matchPlayer)
        {
            return matchPlayer.MatchEventHits.Any(MatchEventHitIsKillAndShooterIsPlayer);
        }
    }
}
