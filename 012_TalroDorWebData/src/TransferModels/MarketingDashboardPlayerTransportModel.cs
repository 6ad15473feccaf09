/*
 * Pairs a Player with the time they last played; both values are set by the constructor and stay
 * settable.
 */
using TalroDor.Web.Data.Models;
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class MarketingDashboardPlayerTransportModel
    {
        public MarketingDashboardPlayerTransportModel(Player player, DateTime lastPlayedTime)
        {
            Player = player;
            LastPlayedTime = lastPlayedTime;
        }

        public Player Player { get; set; }

        public DateTime LastPlayedTime { get; set; }
    }
}
