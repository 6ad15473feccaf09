/*
 * Holds dashboard data as a map from int keys to dates plus a list of ranked sessions. The
 * constructor creates both empty, so neither starts null.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class FinancialDashboardTransportModel
    {
        public FinancialDashboardTransportModel()
        {
            LocationPlayers = new Dictionary<int, DateTime>();
            RankedSessions = new List<RankedSessionTransportModel>();
        }

        public Dictionary<int, DateTime> LocationPlayers { get; set; }
        public List<RankedSessionTransportModel> RankedSessions { get; set; }
    }
}
