/*
 * Revenue totals for one payment method, overall and per date.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.TransferModels
{
    public class PaymentMethodRevenueTransportModel
    {
        public TransactionType TransactionType { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// A null DisplayName falls back to the display name of the transaction type; an empty
        /// string is kept as is.
        /// </summary>
        public string Name => DisplayName ?? TransactionType.ToDisplayName();
        public decimal Revenue { get; set; }

        /// <summary>
        /// Starts empty so callers can add dates without a null check.
        /// </summary>
        public IDictionary<DateTime, decimal> RevenueByDate { get; set; } = new Dictionary<DateTime, decimal>();
    }
}
