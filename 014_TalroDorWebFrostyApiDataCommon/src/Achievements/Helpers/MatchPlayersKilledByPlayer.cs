/*
 * Yields the match players who carry at least one kill hit from the given shooter. A player is
 * kept when any of their MatchEventHits has WasKilled set and a ShooterMatchPlayerId equal to the
 * stored id. Each player appears once, however many such hits they have.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

public class MatchPlayersKilledByPlayer : IEnumerable<MatchPlayerTransportModel>
{
    private readonly IEnumerable<MatchTeamTransportModel> _matchTeams;
    private readonly int _playerId;

    public MatchPlayersKilledByPlayer(IEnumerable<MatchTeamTransportModel> matchTeams, int playerId)
    {
        _matchTeams = matchTeams;
        _playerId = playerId;
    }

    public IEnumerator<MatchPlayerTransportModel> GetEnumerator()
    {
        return _matchTeams.SelectMany(MatchPlayersFromMatchTeamWhereKilledByPlayerId).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Static form of the test, so any hit can be checked against any shooter id. The private
    /// overload below binds it to the stored id.
    /// </summary>
    public static bool MatchEventHitIsKillAndShooterIsPlayer(MatchEventHitTransportModel matchEventHit, int playerId)
    {
        return matchEventHit.WasKilled && playerId.Equals(matchEventHit.ShooterMatchPlayerId);
    }

    private bool MatchEventHitIsKillAndShooterIsPlayer(MatchEventHitTransportModel matchEventHit)
    {
        return MatchEventHitIsKillAndShooterIsPlayer(matchEventHit, _playerId);
    }

    private IEnumerable<MatchPlayerTransportModel> MatchPlayersFromMatchTeamWhereKilledByPlayerId(
        MatchTeamTransportModel matchTeam)
    {
        return matchTeam.MatchPlayers.Where(MatchPlayersKilledByPlayerId);
    }

    private bool MatchPlayersKilledByPlayerId(MatchPlayerTransportModel matchPlayer)
    {
        return matchPlayer.MatchEventHits.Any(MatchEventHitIsKillAndShooterIsPlayer);
    }
}
