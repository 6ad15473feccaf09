/*
 * Declares one row of per-player counters for a session summary, joined to that summary through
 * FacilitySessionSummaryId; every counter is a plain settable int with no limits shown.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// One player's totals in a facility session summary.
    /// </summary>
    public interface IFacilitySessionSummaryPlayer
    {
        Guid Id { get; set; }

        int PlayerId { get; set; }

        Guid FacilitySessionSummaryId { get; set; }

        int Kills { get; set; }

        int Deaths { get; set; }

        int ShotsFired { get; set; }

        int Wins { get; set; }

        int Losses { get; set; }

        int Score { get; set; }
    }
}
