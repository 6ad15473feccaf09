/*
 * Enumerates the kill events credited to one player across a set of match teams, rebuilding the
 * query lazily on every enumeration. For each team it flattens all its players' MatchEventHits,
 * keeps hits with WasKilled set whose ShooterMatchPlayerId equals the stored id, and sorts them by
 * SecondsFromStart. The per-team results are then joined in team order, so the sort holds within
 * each team rather than across teams.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Guards;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class MatchEventHitKillsForPlayer : IEnumerable<MatchEventHit>
    {
        #region Private members
        private readonly IEnumerable<MatchTeam> _matchTeams;

        private readonly Int32 _playerId;
        #endregion Private members

        #region Constructors
        /// <summary>
        /// Uses every team in the player's match together with the player's PlayerId.
        /// </summary>
        public MatchEventHitKillsForPlayer(MatchPlayer matchPlayer)
            : this(matchPlayer.MatchTeam.Match.MatchTeams, matchPlayer.PlayerId)
        {
        }

        public MatchEventHitKillsForPlayer(IEnumerable<MatchTeam> matchTeams, Int32 playerId)
        {
            _matchTeams = matchTeams;
            _playerId = playerId;
        }
        #endregion Constructors

        #region IEnumerable<MatchEventHit> members
        public IEnumerator<MatchEventHit> GetEnumerator()
        {
            // SelectMany binds the MatchTeam overload here and the MatchPlayer overload inside it,
            // chosen by element type.
            return this._matchTeams.SelectMany(this.SelectMatchEventHitsWhereIsKillAndShooterIsPlayer).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion IEnumerable members

        #region Private Methods
        private Boolean MatchEventHitIsKillAndShooterIsPlayer(MatchEventHit matchEventHit)
        {
            // WasKilled is checked first, so non-fatal hits skip the id comparison.
            if (!matchEventHit.WasKilled)
            {
                return false;
            }

            return this._playerId.Equals(matchEventHit.ShooterMatchPlayerId);
        }

        private IEnumerable<MatchEventHit> SelectMatchEventHitsWhereIsKillAndShooterIsPlayer(MatchPlayer matchPlayer)
        {
            return matchPlayer.MatchEventHits.Where(this.MatchEventHitIsKillAndShooterIsPlayer);
        }

        private IEnumerable<MatchEventHit> SelectMatchEventHitsWhereIsKillAndShooterIsPlayer(MatchTeam matchTeam)
        {
            // OrderBy is a stable sort, so events with equal SecondsFromStart keep their
            // player-by-player order.
            return
                matchTeam.MatchPlayers.SelectMany(this.SelectMatchEventHitsWhereIsKillAndShooterIsPlayer).OrderBy(x => x.SecondsFromStart);
        }
        #endregion Private Methods
    }
}
