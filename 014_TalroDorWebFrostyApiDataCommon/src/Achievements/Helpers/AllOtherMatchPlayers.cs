/*
 * Yields every player in the same match as the given player except that player. It walks from the
 * player up to its match and flattens each team's player list. Enumeration is lazy, so each pass
 * re-reads the current teams.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

public class AllOtherMatchPlayers : IEnumerable<MatchPlayerTransportModel>
{
    private readonly MatchPlayerTransportModel _matchPlayer;

    public AllOtherMatchPlayers(MatchPlayerTransportModel matchPlayer)
    {
        _matchPlayer = matchPlayer;
    }

    public IEnumerator<MatchPlayerTransportModel> GetEnumerator()
    {
        return _matchPlayer.MatchTeam.Match.MatchTeams.SelectMany(MatchPlayersFromMatchTeamThatAreNotPlayer).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private bool IsNotMatchPlayer(MatchPlayerTransportModel matchPlayer)
    {
        // Players are compared by PlayerId, so every entry sharing the given player's id is
        // dropped, not only the same object.
        return !matchPlayer.PlayerId.Equals(_matchPlayer.PlayerId);
    }

    private IEnumerable<MatchPlayerTransportModel> MatchPlayersFromMatchTeamThatAreNotPlayer(MatchTeamTransportModel matchTeam)
    {
        return matchTeam.MatchPlayers.Where(IsNotMatchPlayer);
    }
}
