/*
 * Enumerates the players in the given player's match other than that player, walking from the
 * player to its team, the match and each of the match's teams. The query is built afresh and runs
 * lazily each time it is enumerated, so it reflects the current team collections.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.Models.Achievements.Helpers
{
    public class AllOtherMatchPlayers : IEnumerable<MatchPlayer>
    {
        private readonly MatchPlayer _matchPlayer;

        public AllOtherMatchPlayers(MatchPlayer matchPlayer)
        {
            _matchPlayer = matchPlayer;
        }

        public IEnumerator<MatchPlayer> GetEnumerator()
        {
            return _matchPlayer.MatchTeam.Match.MatchTeams.SelectMany(MatchPlayersFromMatchTeamThatAreNotPlayer).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private bool IsNotMatchPlayer(MatchPlayer matchPlayer)
        {
            // Compares by PlayerId rather than by reference, so any entry carrying the same player
            // id is excluded as well.
            return !matchPlayer.PlayerId.Equals(_matchPlayer.PlayerId);
        }

        private IEnumerable<MatchPlayer> MatchPlayersFromMatchTeamThatAreNotPlayer(MatchTeam matchTeam)
        {
            return matchTeam.MatchPlayers.Where(IsNotMatchPlayer);
        }
    }
}
