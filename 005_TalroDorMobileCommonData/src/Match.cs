/*
 * Mirrors a live match as a settable object holding the timing values and three groups of teams.
 * Each team is copied into a MatchTeam, which in turn copies its roles and host devices.
 */
using TalroDor.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class Match : IMatch
    {
        public Match() { }
        public Match(IMatch match)
        {
            Started = match.Started;
            CountdownStart = match.CountdownStart;
            CountdownRemaining = match.CountdownRemaining;
            MatchStart = match.MatchStart;
            MatchTimeRemaining = match.MatchTimeRemaining;
            // Select is deferred, so the MatchTeam wrappers are built from the source sequences on
            // each enumeration of these properties, not once here. Edits made to one enumeration's
            // items are not seen by the next.
            LeftTeams = match.LeftTeams.Select(x => new MatchTeam(x));
            RightTeams = match.RightTeams.Select(x => new MatchTeam(x));
            HiddenTeams = match.HiddenTeams.Select(x => new MatchTeam(x));
            GameModeType = match.GameModeType;
        }
        public DateTime? Started { get; set; }
        public DateTime? CountdownStart { get; set; }
        public TimeSpan? CountdownRemaining { get; set; }
        public DateTime? MatchStart { get; set; }
        public TimeSpan? MatchTimeRemaining { get; set; }
        public IEnumerable<MatchTeam> LeftTeams { get; set; }
        public IEnumerable<MatchTeam> RightTeams { get; set; }
        public IEnumerable<MatchTeam> HiddenTeams { get; set; }
        public GameModeType GameModeType { get; set; }

        /// <summary>
        /// The public properties carry the concrete MatchTeam type, so these interface members are
        /// implemented explicitly and project each sequence to IMatchTeam.
        /// </summary>
        IEnumerable<IMatchTeam> IMatch.LeftTeams => LeftTeams.Select(x => x);

        IEnumerable<IMatchTeam> IMatch.RightTeams => RightTeams.Select(x => x);

        IEnumerable<IMatchTeam> IMatch.HiddenTeams => HiddenTeams.Select(x => x);
    }
}
