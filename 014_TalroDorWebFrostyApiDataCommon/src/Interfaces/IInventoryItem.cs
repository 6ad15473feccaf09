/*
 * An inventory item in one category, with stock count and inventoried and custom price switches.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IInventoryItem
    {
        Guid Id { get; set; }

        Guid InventoryCategoryId { get; set; }

        int OwnerId { get; set; }
        
        string Name { get; set; }

        int InventoryQuantity { get; set; }

        bool Inventoried { get; set; }

        bool IsDeleted { get; set; }

        bool AllowCustomPrice { get; set; }

        /// <summary>
        /// Checks the item against a facility; per-facility price and tax are held in
        /// IInventoryItemFacility.
        /// </summary>
        bool IsValidFor(Guid facilityId);
    }
}
