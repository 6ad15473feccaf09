using System;

namespace TalroDor.Web.Data.TransferModels
{
    /// <summary>
    /// The date range a company dashboard is loaded for.
    /// </summary>
    public class LoadCompanyDashboardRequest
    {
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
    }
}
