/*
 * One played match of a facility session, with start time, session date, durations, friendly fire,
 * type and game mode.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IMatch
    {
        Guid Id { get; set; }

        Guid FacilitySessionId { get; set; }

        DateTime StartDateTime { get; set; }

        DateTime SessionDate { get; set; }

        long MaxDuration { get; set; }

        long ActualDuration { get; set; }

        bool FriendlyFire { get; set; }

        string Name { get; set; }

        MatchType Type { get; set; }
        
        bool HasAggregatedMatchData { get; set; }

        GameModeType GameModeType { get; set; }

        /// <summary>
        /// MaxDuration and ActualDuration are long counts, while this get-only value is a double
        /// number of seconds.
        /// </summary>
        double TotalRemainingSeconds { get; }
    }
}
