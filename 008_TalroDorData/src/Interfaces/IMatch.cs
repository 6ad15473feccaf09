using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data.Interfaces
{
    /// <summary>
    /// A played or planned match, with its teams and recorded events (not the phones' running match of
    /// TalroDor.Common.Interfaces.IMatch).
    /// </summary>
    public interface IMatch
    {
        Guid Id { get; }
        string Name { get; }
        DateTime Created { get; }
        /// <summary>
        /// Null until the match has started.
        /// </summary>
        DateTime? Started { get; }
        /// <summary>
        /// Duration is the planned length and ActualDuration the time that really ran; they differ when
        /// a match ends early.
        /// </summary>
        long Duration { get; }
        long ActualDuration { get; }
        MatchType MatchType { get; }
        GameModeType GameModeType { get; }
        WinningMode WinningMode { get; }
        bool FriendlyFire { get; }
        bool Uploaded { get; }
        Guid? FacilitySessionId { get; }
        IEnumerable<IMatchTeam> MatchTeams { get; }
        IEnumerable<IMatchEvent> MatchEvents { get; }
        DateTime? FacilitySessionDateTime { get; }
    }
}
