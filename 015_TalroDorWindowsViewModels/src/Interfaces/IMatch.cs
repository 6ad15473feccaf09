/*
 * Describes a recorded match: when it was created and started, its planned and actual durations,
 * its type, game mode, winning mode and friendly fire setting, its teams and events, and whether
 * it has been uploaded.
 */
using System;
using System.Collections.Generic;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatch
    {
        #region Properties

        Guid Id { get; }

        string Name { get; }

        DateTime Created { get; }

        /// <summary>
        /// Started is nullable, unlike Created, so a match may carry no start time.
        /// </summary>
        DateTime? Started { get; }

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

        #endregion Properties
    }
}
