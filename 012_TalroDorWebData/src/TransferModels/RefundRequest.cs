using System;

namespace TalroDor.Web.Data.TransferModels
{
    /// <summary>
    /// Refund request for one order at a facility, carrying a manager code and a reason.
    /// </summary>
    public class RefundRequest
    {
        public Guid FacilityId { get; set; }
        public Guid OrderId { get; set; }
        public string ManagerCode { get; set; }
        public string RefundReason { get; set; }
    }
}
