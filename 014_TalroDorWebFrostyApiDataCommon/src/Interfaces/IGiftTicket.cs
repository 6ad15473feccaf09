/*
 * A redeemable ticket bundle tied to an order item, tracking tickets issued and remaining.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IGiftTicket
    {
        Guid Id { get; set; }
        Guid OrderItemId { get; set; }
        Guid CompanyId { get; set; }
        DateTime LastUpdated { get; }
        string RedeemCode { get; set; }
        int TicketsIssued { get; set; }
        int TicketsRemaining { get; set; }
        string PurchaserEmail { get; set; }
        string BillingZipCode { get; set; }

        /// <summary>
        /// Returns void, so any generated code is read back from RedeemCode.
        /// </summary>
        void GenerateRedeemCode();
    }
}
