/*
 * Carries one page of player rankings with the current and last page numbers, both stored as given
 * without range checks.
 */
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class LeaderboardTransportModel
    {
        public LeaderboardTransportModel(List<PlayerRankingTransportModel> playerRanking, int currentPage, int lastPage)
        {
            // A null ranking list becomes an empty one, so PlayerRankings is never null after
            // construction.
            PlayerRankings = playerRanking ?? new List<PlayerRankingTransportModel>();
            CurrentPage = currentPage;
            LastPage = lastPage;
        }

        public List<PlayerRankingTransportModel> PlayerRankings { get; private set; }

        public int CurrentPage { get; private set; }

        public int LastPage { get; private set; }
    }
}
