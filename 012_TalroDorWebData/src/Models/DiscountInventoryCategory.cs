using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Links a discount to a inventory category it applies to, with a composite key (DiscountId, InventoryCategoryId).
    /// </summary>
    public class DiscountInventoryCategory : IDiscountInventoryCategory
    {
        [Key]
        [Column(Order = 1)]
        [ForeignKey("Discount")]
        public Guid DiscountId { get; set; }
        public virtual Discount Discount { get; set; }

        [Key]
        [Column(Order = 2)]
        [ForeignKey("InventoryCategory")]
        public Guid InventoryCategoryId { get; set; }
        public virtual InventoryCategory InventoryCategory { get; set; }
    }
}
