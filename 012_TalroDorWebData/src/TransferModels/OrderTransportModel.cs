/*
 * Order data as sent between client and server. The derived values build a temporary Order holding
 * only DateTime, Facility and the transactions, and ask it, so their rules stay those of Order. A
 * new Order is built on every read of them, and the lists start empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    /// <summary>
    /// A point-of-sale order on the wire: the order's own values, its lines, its payments and the
    /// gift cards applied to it. The derived values are those of Order.
    /// </summary>
    public class OrderTransportModel
    {
        public OrderTransportModel()
        {
            // Empty lists let callers add lines, payments and gift cards at once; a deserializer
            // may replace them.
            OrderItems = new List<OrderItemTransportModel>();
            Transactions = new List<PosTransactionTransportModel>();
            AppliedGiftCards = new List<GiftCardTransportModel>();
        }

        public Guid Id { get; set; }
        public Guid FacilityId { get; set; }
        public Facility Facility { get; set; }
        public int OwnerId { get; set; }
        public string OwnerUserName { get; set; }
        public int OrderNumber { get; set; }
        public OrderStatus Status { get; set; }
        public DateTime DateTime { get; set; }
        public decimal SubTotal { get; set; }
        public decimal Tax { get; set; }
        public decimal DiscountAmount { get; set; }
        public bool IsTaxExempt { get; set; }
        public string TaxExemptId { get; set; }
        public DateTime? RefundedDateTime { get; set; }

        public List<OrderItemTransportModel> OrderItems { get; set; }
        public List<PosTransactionTransportModel> Transactions { get; set; }
        public List<GiftCardTransportModel> AppliedGiftCards { get; set; }

        /// <summary>
        /// Builds a new Order on every read.
        /// </summary>
        public DateTime DateTimeLocal => ToOrder().DateTimeLocal;

        /// <summary>
        /// DiscountAmount is not subtracted here: SubTotal 50 and Tax 4 give 54 whatever the
        /// discount.
        /// </summary>
        public decimal Total => SubTotal + Tax;

        public TransactionType GetPrimaryTransactionType() => ToOrder().GetPrimaryTransactionType();

        public string GetLastFourCreditCardDigits() => ToOrder().GetLastFourCreditCardDigits();

        /// <summary>
        /// Only these three values are copied, so Order methods that read other fields see their
        /// defaults; Transactions must not be null, because Select throws on null.
        /// </summary>
        private Order ToOrder() => new Order
        {
            DateTime = DateTime,
            Facility = Facility,
            Transactions = Transactions.Select(x => x.Transaction).ToList()
        };
    }
}
