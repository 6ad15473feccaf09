using System;

namespace TalroDor.Web.Data.TransferModels
{
    /// <summary>
    /// Result of a point-of-sale order: order id and number, whether it succeeded, and a message.
    /// </summary>
    public class PosOrderResultTransportModel
    {
        public int OrderNumber { get; set; }
        public Guid Id { get; set; }
        public bool Successful { get; set; }
        public string Message { get; set; }
    }
}
