using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    /// <summary>
    /// A running match as the phones see it: its clock and its teams on each side.
    /// </summary>
    public interface IMatch
    {
        DateTime? Started { get; }
        DateTime? CountdownStart { get; }
        TimeSpan? CountdownRemaining { get; }
        DateTime? MatchStart { get; }
        TimeSpan? MatchTimeRemaining { get; }
        IEnumerable<IMatchTeam> LeftTeams { get; }
        IEnumerable<IMatchTeam> RightTeams { get; }
        IEnumerable<IMatchTeam> HiddenTeams { get; }
        GameModeType GameModeType { get; }
    }
}
