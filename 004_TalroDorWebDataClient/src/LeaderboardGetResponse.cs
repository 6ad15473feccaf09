/*
 * Holds one page of leaderboard results as read from the API. LoadHomeLocations fills in each
 * player's home location for display afterwards.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Client
{
    public class LeaderboardGetResponse
    {
        public Guid? FacilityId { get; set; }
        public Guid? FacilityFieldId { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
        public string MaxWidth { get; set; }
        public int TotalPages { get; set; }
        public int TotalResults { get; set; }
        public string PrimarySortField { get; set; }
        public string SecondarySortField { get; set; }
        public string VisibleFields { get; set; }
        public string Name { get; set; }
        public bool HighlightTopPerformersPerField { get; set; }
        public List<LeaderboardPlayerRanking> Players { get; set; }

        /// <summary>
        /// Stays true unless the payload sets it.
        /// </summary>
        public bool MultiplePagesEnabled { get; set; } = true;

        /// <summary>
        /// Facilities are keyed by Id, so duplicate Ids throw. A player whose HomeLocationId
        /// matches no facility, or whose facility has no display name, gets
        /// DisplayResources.Unknown. Players must not be null.
        /// </summary>
        public void LoadHomeLocations(IEnumerable<Facility> facilities)
        {
            var homeLocations = facilities.ToDictionary(x => x.Id);
            foreach (var player in Players)
            {
                homeLocations.TryGetValue(player.HomeLocationId, out var home);
                player.LoadHomeLocation(home?.LocationDisplayName ?? DisplayResources.Unknown);
            }
        }
    }
}
