/*
 * Joins a discount id to an inventory item id.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IDiscountInventoryItem
    {
        Guid InventoryItemId { get; set; }
        Guid DiscountId { get; set; }
    }
}
