/*
 * Groups a per-player session summary with the session name and rank, earned achievements, and
 * PlayerMatchupTransportModel lists for dominated and nemesis players.
 */
using TalroDor.Web.Data.Models;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class FacilitySessionSummaryPlayerTransportModel
    {
        public string SessionName { get; set; }
        public FacilitySessionSummaryPlayer FacilitySessionSummaryPlayer { get; set; }
        public List<MatchPlayerAchievement> Achievements { get; set; }
        public List<PlayerMatchupTransportModel> DominatedPlayers { get; set; }
        public List<PlayerMatchupTransportModel> NemesisPlayers { get; set; }
        public int SessionRank { get; set; }
    }
}
