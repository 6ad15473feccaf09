using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Links a discount to a inventory item it applies to, with a composite key (DiscountId, InventoryItemId).
    /// </summary>
    public class DiscountInventoryItem : IDiscountInventoryItem
    {
        [Key]
        [Column(Order = 1)]
        [ForeignKey("Discount")]
        public Guid DiscountId { get; set; }
        public virtual Discount Discount { get; set; }

        [Key]
        [Column(Order = 2)]
        [ForeignKey("InventoryItem")]
        public Guid InventoryItemId { get; set; }
        public virtual InventoryItem InventoryItem { get; set; }
    }
}
