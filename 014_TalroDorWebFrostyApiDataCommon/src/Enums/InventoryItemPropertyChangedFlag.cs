/*
 * Bit flags marking which inventory item properties changed; values combine, e.g. Name | Price =
 * 33.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    [Flags]
    public enum InventoryItemPropertyChangedFlag
    {
        Name = 1,
        Category = 2,
        FacilityId = 4,
        Type = 8,
        InventoryQuantity = 16,
        Price = 32,
        Inventoried = 64,
        Taxable = 128,
    }
}
