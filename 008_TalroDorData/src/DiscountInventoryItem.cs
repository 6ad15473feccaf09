/*
 * Links a discount to one inventory item it applies to, as an Entity Framework row keyed on the
 * discount and item ids; it is built empty by the data layer or copied from the Web.Data.Models
 * record of the same name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Data
{
    /// <summary>
    /// An inventory item a discount applies to (table dbo.DiscountInventoryItems).
    /// </summary>
    public class DiscountInventoryItem
    {
        public DiscountInventoryItem() { }

        public DiscountInventoryItem(Web.Data.Models.DiscountInventoryItem discountInventoryItem)
        {
            DiscountId = discountInventoryItem.DiscountId;
            InventoryItemId = discountInventoryItem.InventoryItemId;
        }

        /// <summary>
        /// The two ids are the composite key and the foreign keys, so one discount covers one item
        /// at most once.
        /// </summary>
        [Key, Column(Order = 1), ForeignKey(nameof(Discount))]
        public Guid DiscountId { get; set; }
        public virtual Discount Discount { get; set; }

        [Key, Column(Order = 2), ForeignKey(nameof(InventoryItem))]
        public Guid InventoryItemId { get; set; }
        public virtual InventoryItem InventoryItem { get; set; }
    }
}
