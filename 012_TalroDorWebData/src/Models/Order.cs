/*
 * Represents a purchase at a facility: owner, line items, payment transactions, money totals,
 * refund details and marketing attribution fields. It feeds the Google and Meta purchase-event
 * interfaces with its Id and line items. A new order starts Unconfirmed, stamped with the UTC
 * time, a fresh Id and empty item and transaction lists. The helpers read the loaded collections
 * to flatten reservations and to summarize payments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using TalroDor.Common.Enums;
using TalroDor.Web.Common.Helpers;

namespace TalroDor.Web.Data.Models
{
    public class Order : IGooglePurchaseEvent, IMetaPurchaseEvent
    {
        public Order()
        {
            if (Id != Guid.Empty) return;

            Id = Guid.NewGuid();
            DateTime = DateTime.UtcNow;
            Status = OrderStatus.Unconfirmed;
            OrderItems = new List<OrderItem>();
            Transactions = new List<Transaction>();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        /// <summary>
        /// Both purchase-event interfaces receive the Id in Guid's default string form: 32 hex
        /// digits with hyphens.
        /// </summary>
        string IGooglePurchaseEvent.OrderGuid => Id.ToString();

        string IMetaPurchaseEvent.OrderGuid => Id.ToString();

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }

        public virtual Facility Facility { get; set; }

        [ForeignKey("Owner")]
        public int OwnerId { get; set; }

        public virtual User Owner { get; set; }

        public virtual ICollection<OrderItem> OrderItems { get; set; }

        /// <summary>
        /// Both interfaces expose the same OrderItems collection, typed as IGooglePurchaseItem for
        /// Meta too, so item ids and names come from OrderItem's explicit implementations.
        /// </summary>
        IEnumerable<IGooglePurchaseItem> IGooglePurchaseEvent.Items => OrderItems;

        IEnumerable<IGooglePurchaseItem> IMetaPurchaseEvent.Items => OrderItems;

        public virtual ICollection<Transaction> Transactions { get; set; }

        public int OrderNumber { get; set; }

        public OrderStatus Status { get; set; }

        public OrderOrigin Origin { get; set; }

        public DateTime DateTime { get; set; }

        public decimal SubTotal { get; set; }

        public decimal Tax { get; set; }

        public decimal DiscountAmount { get; set; }

        /// <summary>
        /// ManagerOverrideUser and RefundedByUser are not virtual, so unlike the other navigations
        /// they are not lazy-loaded by proxies and must be loaded explicitly.
        /// </summary>
        [ForeignKey("ManagerOverrideUserId")]
        public User ManagerOverrideUser { get; set; }

        public int? ManagerOverrideUserId { get; set; }

        public string TaxExemptId { get; set; }

        public string TaxExemptOrganizationName { get; set; }

        public string RefundReason { get; set; }

        [ForeignKey("RefundedByUser")]
        public int? RefundedByUserId { get; set; }

        public User RefundedByUser { get; set; }

        public DateTime? RefundedDateTime { get; set; }

        /// <summary>
        /// Applies the facility's time zone only when Facility is loaded. Otherwise the stored UTC
        /// value comes back unchanged, so the result depends on what the query included.
        /// </summary>
        public DateTime DateTimeLocal =>
            Facility != null ? DateTime.ConvertTimeFromUtc(Facility.TimeZoneInfo) : DateTime;

        /// <summary>
        /// A null refund time stays null, and without a loaded Facility the UTC value is returned
        /// as is.
        /// </summary>
        public DateTime? RefundedDateTimeLocal =>
            Facility != null && RefundedDateTime.HasValue
                ? RefundedDateTime.Value.ConvertTimeFromUtc(Facility.TimeZoneInfo)
                : RefundedDateTime;

        /// <summary>
        /// DiscountAmount is not subtracted here; for SubTotal 20.00 and Tax 1.60 the total is
        /// 21.60 whatever the discount.
        /// </summary>
        public decimal Total => SubTotal + Tax;

        public string UtmSource { get; set; }

        public string UtmMedium { get; set; }

        public string UtmCampaign { get; set; }

        public string UtmTerm { get; set; }

        public string GoogleClickId { get; set; }

        public string GoogleClientId { get; set; }

        public string GoogleSessionId { get; set; }

        public string FacebookClickId { get; set; }

        public string IpAddress { get; set; }

        public string UserAgent { get; set; }

        /// <summary>
        /// Flattens each item's ReservationCodes into a new list. A null OrderItems gives an empty
        /// list rather than null; GetFacilitySessionReservations works the same way.
        /// </summary>
        public List<ReservationCode> GetReservationCodes()
        {
            var reservationCodes = new List<ReservationCode>();

            if (OrderItems == null) return reservationCodes;

            OrderItems.ForEach(x => { reservationCodes.AddRange(x.ReservationCodes); });

            return reservationCodes;
        }

        public List<FacilitySessionReservation> GetFacilitySessionReservations()
        {
            var reservations = new List<FacilitySessionReservation>();

            if (OrderItems == null) return reservations;

            OrderItems.ForEach(x => { reservations.AddRange(x.FacilitySessionReservations); });

            return reservations;
        }

        /// <summary>
        /// Returns one PaymentSource per transaction with duplicates kept, so two card payments and
        /// one cash payment give three entries. Null Transactions gives an empty list.
        /// </summary>
        public List<TransactionPaymentSource> GetPaymentMethods()
        {
            return Transactions?.Select(x => x.PaymentSource).ToList() ?? new List<TransactionPaymentSource>();
        }

        /// <summary>
        /// Picks the source of the largest transaction by Amount: 10.00 cash and 40.00 card give
        /// the card source. Equal amounts keep collection order because OrderByDescending is
        /// stable. No transactions gives None.
        /// </summary>
        public TransactionPaymentSource GetPrimaryPaymentSource()
        {
            if (Transactions.Any()) return Transactions.OrderByDescending(x => x.Amount).First().PaymentSource;

            return TransactionPaymentSource.None;
        }

        /// <summary>
        /// Makes the same largest-Amount choice as GetPrimaryPaymentSource but returns that
        /// transaction's Type, or None when there are no transactions.
        /// </summary>
        public TransactionType GetPrimaryTransactionType()
        {
            if (Transactions.Any()) return Transactions.OrderByDescending(x => x.Amount).First().Type;

            return TransactionType.None;
        }

        /// <summary>
        /// Considers only transactions whose GatewayPaymentSource is not None and that carry
        /// last-four digits. Returns the digits of the largest such Amount, or an empty string when
        /// none qualify.
        /// </summary>
        public string GetLastFourCreditCardDigits()
        {
            if (Transactions.Any(x => x.GatewayPaymentSource != GatewayPaymentSource.None &&
                                      !string.IsNullOrEmpty(x.LastFourDigits)))
                return Transactions
                    .Where(x => x.GatewayPaymentSource != GatewayPaymentSource.None &&
                                !string.IsNullOrEmpty(x.LastFourDigits)).OrderByDescending(x => x.Amount).First()
                    .LastFourDigits;

            return string.Empty;
        }

        /// <summary>
        /// Sets status, reason, user and UTC time together. Transactions and items are left as they
        /// are.
        /// </summary>
        public void Refund(string reason, int userId)
        {
            Status = OrderStatus.Refunded;
            RefundReason = reason;
            RefundedByUserId = userId;
            RefundedDateTime = DateTime.UtcNow;
        }
    }
}
