/*
 * Represents one line of an order: the inventory item bought, quantity, unit price, tax share and
 * discount. It links to the reservation codes, session reservations, coupons and gift tickets tied
 * to that line. It also serves as an IGooglePurchaseItem and derives a local consumption time and
 * a display label from its fields. A new Guid Id is assigned on construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using TalroDor.Web.Common.Helpers;

namespace TalroDor.Web.Data.Models
{
    public class OrderItem : IGooglePurchaseItem
    {
        public OrderItem()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Order")]
        public Guid OrderId { get; set; }

        public virtual Order Order { get; set; }

        [ForeignKey("InventoryItem")]
        public Guid InventoryItemId { get; set; }

        public virtual InventoryItem InventoryItem { get; set; }

        /// <summary>
        /// The purchase-event id is the inventory item's id, so two lines for the same product
        /// report the same id.
        /// </summary>
        string IGooglePurchaseItem.Id => InventoryItemId.ToString();

        /// <summary>
        /// Falls back to the line's own Name when InventoryItem is not loaded or has no name.
        /// </summary>
        string IGooglePurchaseItem.Name => InventoryItem?.Name ?? Name;

        [ForeignKey("Discount")]
        public Guid? DiscountId { get; set; }

        public virtual Discount Discount { get; set; }

        public virtual ICollection<ReservationCode> ReservationCodes { get; set; }

        public virtual ICollection<FacilitySessionReservation> FacilitySessionReservations { get; set; }

        public virtual ICollection<OrderItemCoupon> OrderItemCoupons { get; set; }

        public virtual ICollection<GiftTicket> GiftTickets { get; set; }

        public string Name { get; set; }

        public int Quantity { get; set; }

        public decimal ItemPrice { get; set; }

        public decimal AllocatedTax { get; set; }

        public decimal SubTotal { get; set; }

        public decimal DiscountAmount { get; set; }

        public bool HasMembershipDiscount { get; set; }

        public string Note { get; set; }

        public DateTime? ConsumedDateTime { get; set; }

        public DateTime? ConsumedDateTimeLocal
        {
            get
            {
                // Needs both Order and Order.Facility loaded. Otherwise the UTC value, or null, is
                // returned unchanged.
                if (ConsumedDateTime.HasValue && Order?.Facility != null)
                    return ConsumedDateTime.Value.ConvertTimeFromUtc(Order.Facility.TimeZoneInfo);

                return ConsumedDateTime;
            }
        }

        public string NameAndQuantityDescription
        {
            get
            {
                // A single-quantity line shows just the name. A negative DiscountAmount puts the
                // quantity and the localized Slots text in brackets. Otherwise the label reads
                // like "Name (3 x $5.00)", with the currency formatted by the current culture.
                if (Quantity == 1) return Name;

                if (DiscountAmount < 0) return string.Format("{0} ({1} {2})", Name, Quantity, DisplayResources.Slots);

                return string.Format("{0} ({1} x {2})", Name, Quantity, ItemPrice.ToString("C"));
            }
        }

        public void SetSubTotal()
        {
            // This does not run by itself, so call it after changing ItemPrice, Quantity or
            // DiscountAmount. For example, 12.50 × 3 − 5.00 = 32.50, and a negative discount
            // raises the subtotal. AllocatedTax is not included.
            SubTotal = ItemPrice * Quantity - DiscountAmount;
        }
    }
}
