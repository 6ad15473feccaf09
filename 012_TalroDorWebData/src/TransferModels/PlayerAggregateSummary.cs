/*
 * Groups a player's session summary with the all-players summary, the top ten summaries, the
 * player's leaderboard rank and their top match for one view.
 */
using TalroDor.Web.Data.Models;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class PlayerAggregateSummary
    {
        // Summary
        public int LeaderboardRank { get; set; }
        public SessionAggregateSummaryTransportModel AllPlayers { get; set; }
        public SessionAggregateSummaryTransportModel Player { get; set; }
        public List<SessionAggregateSummaryTransportModel> Top10Players { get; set; }
        public MatchPlayer TopMatch { get; set; }
    }
}
