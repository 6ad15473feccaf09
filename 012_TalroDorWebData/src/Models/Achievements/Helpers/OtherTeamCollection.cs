/*
 * Enumerates the teams in a player's match other than the player's own, optionally keeping only
 * teams with at least one player of a given role. The one-argument constructor sets _anyRole so
 * any other team with a player passes; the two-argument one filters by RoleType.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models.Achievements.Helpers
{
    public class OtherTeamCollection : IEnumerable<MatchTeam>
    {
        /// <summary>
        /// When true, _roleType stays at its default and is never compared.
        /// </summary>
        private readonly bool _anyRole;
        private readonly MatchPlayer _matchPlayer;
        private readonly RoleType _roleType;

        public OtherTeamCollection(MatchPlayer matchPlayer)
        {
            _matchPlayer = matchPlayer;
            _anyRole = true;
        }

        public OtherTeamCollection(MatchPlayer matchPlayer, RoleType roleType)
        {
            _matchPlayer = matchPlayer;
            _roleType = roleType;
            _anyRole = false;
        }

        public IEnumerator<MatchTeam> GetEnumerator()
        {
            return _matchPlayer.MatchTeam.Match.MatchTeams.Where(IsNotMatchPlayersTeamAndAnyRoleOrRoleTypesEqual).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private bool AnyRoleOrRoleTypesEqual(MatchPlayer matchPlayer)
        {
            if (_anyRole)
            {
                return true;
            }

            return _roleType.Equals(matchPlayer.RoleType);
        }

        private bool IsNotMatchPlayersTeam(MatchTeam matchTeam)
        {
            // Compares team Id with the player's MatchTeamId, so the stored team id decides which
            // team is excluded.
            return !matchTeam.Id.Equals(_matchPlayer.MatchTeamId);
        }

        private bool IsNotMatchPlayersTeamAndAnyRoleOrRoleTypesEqual(MatchTeam matchTeam)
        {
            // Even with _anyRole, Any needs at least one player, so teams with no players are left
            // out in both modes.
            return IsNotMatchPlayersTeam(matchTeam) && matchTeam.MatchPlayers.Any(AnyRoleOrRoleTypesEqual);
        }
    }
}
