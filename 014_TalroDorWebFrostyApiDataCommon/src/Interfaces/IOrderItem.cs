using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// One purchased line within an order. Name and ItemPrice are captured at purchase, so later
    /// changes to the inventory item do not alter past orders. SubTotal is stored rather than
    /// computed, so it only reflects Quantity, ItemPrice and DiscountAmount after SetSubTotal is
    /// called; call it again after changing any of them.
    /// </summary>
    public interface IOrderItem
    {
        #region Public Properties

        /// <summary>
        /// Unique Identifier for InventoryItem
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// FK to UniqueOrder Table
        /// </summary>
        Guid OrderId { get; set; }

        /// <summary>
        /// FK to InventoryItem Table
        /// </summary>
        Guid InventoryItemId { get; set; }

        /// <summary>
        /// Optional FK to Discount table, that was attached to this order.
        /// </summary>
        Guid? DiscountId { get; set; }

        /// <summary>
        /// Name of the item when it was purchased for display.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Number of items
        /// </summary>
        int Quantity { get; set; }

        /// <summary>
        /// Price at the time of purchase
        /// </summary>
        decimal ItemPrice { get; set; }

        /// <summary>
        /// Allocated tax for the item.
        /// </summary>
        decimal AllocatedTax { get; set; }

        /// <summary>
        /// Total cost. Quantity * Cost.
        /// </summary>
        decimal SubTotal { get; set; }

        /// <summary>
        /// Reprsents the total discounted amount.
        /// </summary>
        decimal DiscountAmount { get; set; }

        /// <summary>
        /// Whether member get a special pricing.
        /// </summary>
        bool HasMembershipDiscount { get; set; }

        /// <summary>
        /// Note associated with this item.
        /// </summary>
        string Note { get; set; }

        /// <summary>
        /// Date and time item was consumed.
        /// </summary>
        DateTime? ConsumedDateTime { get; set; }

        /// <summary>
        /// Convience property to map Facility Display time zone
        /// </summary>
        DateTime? ConsumedDateTimeLocal { get; }

        /// <summary>
        /// UI Helper
        /// </summary>
        string NameAndQuantityDescription { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Derives SubTotal from quantity and price and discounts.
        /// </summary>
        void SetSubTotal();

        #endregion
    }
}
