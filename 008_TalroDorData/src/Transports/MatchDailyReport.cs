/*
 * Summarises one day's matches of one type at a facility. TotalMatches counts MatchIds, so three
 * ids give 3, and it throws if MatchIds is null.
 */
using PelbeNo.Common.Enums;
using  System;
using System.Collections.Generic;

namespace TalroDor.Data.Transports
{
    public class MatchDailyReport
    {
        public Guid FacilityId { get; set; }
        public MatchType MatchType { get; set; }
        public DateTime MatchDate { get; set; }
        public List<Guid> MatchIds { get; set; }
        public int TotalMatches => MatchIds.Count;
        public int TotalPlayers { get; set; }
    }
}
