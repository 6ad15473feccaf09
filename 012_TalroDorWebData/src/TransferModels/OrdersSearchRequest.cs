using System;

namespace TalroDor.Web.Data.TransferModels
{
    /// <summary>
    /// Which orders to load: a facility's orders between two dates.
    /// </summary>
    public class OrdersSearchRequest
    {
        public Guid FacilityId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
