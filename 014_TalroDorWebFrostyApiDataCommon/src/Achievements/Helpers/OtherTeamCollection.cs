/*
 * Yields the teams in a player's match other than the player's own. The one-argument constructor
 * sets _anyRole, so every other team with at least one player qualifies. The role constructor
 * instead requires a member whose RoleType equals the given role.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

public class OtherTeamCollection : IEnumerable<MatchTeamTransportModel>
{
    private readonly bool _anyRole;
    private readonly MatchPlayerTransportModel _matchPlayer;
    private readonly RoleType _roleType;

    public OtherTeamCollection(MatchPlayerTransportModel matchPlayer)
    {
        _matchPlayer = matchPlayer;
        _anyRole = true;
    }

    public OtherTeamCollection(MatchPlayerTransportModel matchPlayer, RoleType roleType)
    {
        _matchPlayer = matchPlayer;
        _roleType = roleType;
        _anyRole = false;
    }

    public IEnumerator<MatchTeamTransportModel> GetEnumerator()
    {
        return _matchPlayer.MatchTeam.Match.MatchTeams.Where(IsNotMatchPlayersTeamAndAnyRoleOrRoleTypesEqual)
            .GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private bool AnyRoleOrRoleTypesEqual(MatchPlayerTransportModel matchPlayer)
    {
        return _anyRole || _roleType.Equals(matchPlayer.RoleType);
    }

    private bool IsNotMatchPlayersTeam(MatchTeamTransportModel matchTeam)
    {
        // The player's own team is recognized by comparing the team Id with the player's
        // MatchTeamId.
        return !matchTeam.Id.Equals(_matchPlayer.MatchTeamId);
    }

    private bool IsNotMatchPlayersTeamAndAnyRoleOrRoleTypesEqual(MatchTeamTransportModel matchTeam)
    {
        // Any returns false for a team with no players, so empty teams are skipped even when any
        // role is accepted.
        return IsNotMatchPlayersTeam(matchTeam) && matchTeam.MatchPlayers.Any(AnyRoleOrRoleTypesEqual);
    }
}
