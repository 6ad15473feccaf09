/*
 * Holds one match's settings and outcome. SessionDateLocal is not stored: every read passes
 * SessionDate and TimeZoneInfo to the ConvertTimeFromUtcIgnoreDst extension. GameModeType is the
 * value AlamoVeteran filters player records on.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.TransferModels
{
    public class MatchTransportModel
    {
        public TimeZoneInfo TimeZoneInfo { get; set; }
        public Guid Id { get; set; }
        public Guid FacilitySessionId { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime SessionDate { get; set; }
        /// <summary>
        /// TimeZoneInfo must be assigned before this is read; nothing caches the result.
        /// </summary>
        public DateTime SessionDateLocal => SessionDate.ConvertTimeFromUtcIgnoreDst(TimeZoneInfo);
        public long MaxDuration { get; set; }
        public long ActualDuration { get; set; }
        public bool FriendlyFire { get; set; }
        public string Name { get; set; }
        public MatchType Type { get; set; }
        /// <summary>
        /// Links down to the teams, which in turn point back here through
        /// MatchTeamTransportModel.Match.
        /// </summary>
        public ICollection<MatchTeamTransportModel> MatchTeams { get; set; }
        public bool HasAggregatedMatchData { get; set; }
        public GameModeType GameModeType { get; set; }
        public double TotalRemainingSeconds { get; set; }
    }
}
