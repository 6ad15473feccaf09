/*
 * Pairs a player id with a distance value and the time that player last played; all three are set
 * by the constructor and stay settable.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class MarketingDashboardDistanceTransportModel
    {
        public MarketingDashboardDistanceTransportModel(int playerId, double distance, DateTime lastPlayedTime)
        {
            PlayerId = playerId;
            Distance = distance;
            LastPlayedTime = lastPlayedTime;
        }

        public int PlayerId { get; set; }
        public double Distance { get; set; }
        public DateTime LastPlayedTime { get; set; }
    }
}
