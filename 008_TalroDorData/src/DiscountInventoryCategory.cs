/*
 * Links a discount to one inventory category it applies to, as an Entity Framework row whose key
 * is the pair of ids; it is built empty by the data layer or copied from the Web.Data.Models
 * record of the same name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Data
{
    /// <summary>
    /// An inventory category a discount applies to (table dbo.DiscountInventoryCategories).
    /// </summary>
    public class DiscountInventoryCategory
    {
        public DiscountInventoryCategory() { }

        public DiscountInventoryCategory(Web.Data.Models.DiscountInventoryCategory discountInventoryCategory)
        {
            DiscountId = discountInventoryCategory.DiscountId;
            InventoryCategoryId = discountInventoryCategory.InventoryCategoryId;
        }

        /// <summary>
        /// The key is ordered discount first, then category, and each part is also the foreign key
        /// of its navigation property.
        /// </summary>
        [Key, Column(Order = 1), ForeignKey(nameof(Discount))]
        public Guid DiscountId { get; set; }
        public virtual Discount Discount { get; set; }

        /// <summary>
        /// A duplicate category for the same discount would repeat the key, so it cannot be stored
        /// twice.
        /// </summary>
        [Key, Column(Order = 2), ForeignKey(nameof(InventoryCategory))]
        public Guid InventoryCategoryId { get; set; }
        public virtual InventoryCategory InventoryCategory { get; set; }
    }
}
