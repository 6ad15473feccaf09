/*
 * Holds the player and distance lists; neither is created by default, so both start null.
 */
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class MarketingDashboardTransportModel
    {
        public List<MarketingDashboardPlayerTransportModel> Players { get; set; }
        public List<MarketingDashboardDistanceTransportModel> Distances { get; set; }
    }
}
