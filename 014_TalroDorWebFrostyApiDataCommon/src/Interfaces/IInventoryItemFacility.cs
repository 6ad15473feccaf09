/*
 * Per-facility price and taxable setting for an inventory item, keyed by item and facility ids.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IInventoryItemFacility
    {
        Guid InventoryItemId { get; set; }

        Guid FacilityId { get; set; }

        decimal Price { get; set; }

        bool Taxable { get; set; }
    }
}
