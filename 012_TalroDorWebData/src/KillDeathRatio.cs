/*
 * Holds mutable kill and death counts and derives a ratio from them. The counts are set directly,
 * summed over a match's players, or taken from a global ranking. The ratio is recomputed on each
 * read, so Increment and Decrement calls take effect at once.
 */
using System.Linq;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data
{
    public class KillDeathRatio
    {
        public KillDeathRatio(int kills, int deaths)
        {
            Kills = kills;
            Deaths = deaths;
        }

        public KillDeathRatio(MatchDataTransportModel matchDataTransportModel)
            : this(SumKills(matchDataTransportModel), SumDeaths(matchDataTransportModel))
        {

        }

        public KillDeathRatio(GlobalPlayerRankingDataContext globalPlayerRankingDataContext)
            : this(globalPlayerRankingDataContext.Kills, globalPlayerRankingDataContext.Deaths)
        {

        }

        public int Deaths { get; private set; }

        public string DisplayRatio
        {
            get
            {
                // One decimal place in the current culture: 7/2 shows as "3.5" and 10/3 as "3.3".
                return Ratio.ToString("F1");
            }
        }

        public int Kills { get; private set; }

        public double Ratio 
        {
            get
            {
                // With no deaths the kill count itself is the ratio, which avoids dividing by
                // zero. For example, 7 kills and 0 deaths give 7, while 7 kills and 2 deaths give
                // 3.5.
                return Deaths != 0 ? Kills / (double)Deaths : Kills;
            }
        }

        public void DecrementDeaths(int deaths = 1)
        {
            Deaths -= deaths;
        }

        public void DecrementKills(int kills = 1)
        {
            Kills -= kills;
        }

        public void IncrementDeaths(int deaths = 1)
        {
            Deaths += deaths;
        }

        public void IncrementKills(int kills = 1)
        {
            Kills += kills;
        }

        private static int SumDeaths(MatchDataTransportModel matchDataTransportModel)
        {
            return matchDataTransportModel.MatchPlayers.Sum(x => x.Deaths);
        }

        private static int SumKills(MatchDataTransportModel matchDataTransportModel)
        {
            return matchDataTransportModel.MatchPlayers.Sum(x => x.Kills);
        }
    }
}
