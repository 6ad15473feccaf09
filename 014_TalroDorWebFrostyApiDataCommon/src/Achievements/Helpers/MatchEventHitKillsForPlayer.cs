/*
 * Yields the kill hits credited to one shooter across a match. For each team it flattens every
 * player's MatchEventHits, keeps the hits with WasKilled set whose ShooterMatchPlayerId equals the
 * stored id, and sorts them by SecondsFromStart. Sorting happens per team before the teams are
 * concatenated, so the sequence is in time order within each team but not across teams.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

public class MatchEventHitKillsForPlayer : IEnumerable<MatchEventHitTransportModel>
{
    private readonly IEnumerable<MatchTeamTransportModel> _matchTeams;
    private readonly int _playerId;

    /// <summary>
    /// Takes the whole team list of the player's match and uses the player's PlayerId as the id
    /// compared with ShooterMatchPlayerId.
    /// </summary>
    public MatchEventHitKillsForPlayer(MatchPlayerTransportModel matchPlayer) : this(matchPlayer.MatchTeam.Match.MatchTeams, matchPlayer.PlayerId)
    {
    }

    public MatchEventHitKillsForPlayer(IEnumerable<MatchTeamTransportModel> matchTeams, int playerId)
    {
        _matchTeams = matchTeams;
        _playerId = playerId;
    }

    public IEnumerator<MatchEventHitTransportModel> GetEnumerator()
    {
        return _matchTeams.SelectMany(SelectMatchEventHitsWhereIsKillAndShooterIsPlayer).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private bool MatchEventHitIsKillAndShooterIsPlayer(MatchEventHitTransportModel matchEventHit)
    {
        return matchEventHit.WasKilled && _playerId.Equals(matchEventHit.ShooterMatchPlayerId);
    }

    private IEnumerable<MatchEventHitTransportModel> SelectMatchEventHitsWhereIsKillAndShooterIsPlayer(
        MatchPlayerTransportModel matchPlayer)
    {
        return matchPlayer.MatchEventHits.Where(MatchEventHitIsKillAndShooterIsPlayer);
    }

    private IEnumerable<MatchEventHitTransportModel> SelectMatchEventHitsWhereIsKillAndShooterIsPlayer(
        MatchTeamTransportModel matchTeam)
    {
        return matchTeam.MatchPlayers.SelectMany(SelectMatchEventHitsWhereIsKillAndShooterIsPlayer)
            .OrderBy(x => x.SecondsFromStart);
    }
}
