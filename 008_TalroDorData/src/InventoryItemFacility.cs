/*
 * Holds the price and tax flag an inventory item has at one facility, as an Entity Framework row
 * keyed on the item and facility ids; it is built empty by the data layer or copied field for
 * field from the Web.Data.Models record of the same name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Data
{
    /// <summary>
    /// Price and tax of an inventory item at one facility (table dbo.InventoryItemFacilities).
    /// </summary>
    public class InventoryItemFacility
    {
        public InventoryItemFacility() { }

        public InventoryItemFacility(Web.Data.Models.InventoryItemFacility inventoryItemFacility)
        {
            InventoryItemId = inventoryItemFacility.InventoryItemId;
            FacilityId = inventoryItemFacility.FacilityId;
            Price = inventoryItemFacility.Price;
            Taxable = inventoryItemFacility.Taxable;
        }

        /// <summary>
        /// The item id comes first in the composite key, so one item has at most one price row per
        /// facility.
        /// </summary>
        [Key, Column(Order = 1), ForeignKey(nameof(InventoryItem))]
        public Guid InventoryItemId { get; set; }
        public virtual InventoryItem InventoryItem { get; set; }

        [Key, Column(Order = 2)]
        public Guid FacilityId { get; set; }

        /// <summary>
        /// Price and Taxable are copied as they are; nothing here works out tax.
        /// </summary>
        public decimal Price { get; set; }
        public bool Taxable { get; set; }
    }
}
