/*
 * Pairs a ranking entity with its position and the score to display beside it.
 */
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class PlayerRankingTransportModel
    {
        /// <summary>
        /// Uses the entity's own Score as the global score, so playerRanking must not be null; the
        /// three-argument constructor accepts a different score.
        /// </summary>
        public PlayerRankingTransportModel(PlayerRanking playerRanking, int rank)
            : this(playerRanking, rank, playerRanking.Score)
        {
        }

        public PlayerRankingTransportModel(PlayerRanking playerRanking, int rank, int globalPlayerScore)
        {
            PlayerRanking = playerRanking;
            Rank = rank;
            GlobalPlayerScore = globalPlayerScore;
        }

        public PlayerRanking PlayerRanking { get; private set; }

        public int Rank { get; private set; }

        public int GlobalPlayerScore { get; private set; }
    }
}
