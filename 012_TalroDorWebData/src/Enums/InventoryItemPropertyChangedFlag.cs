using System;

namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// Value that used to determine what portion of an InventoryItem object has been changed.
    /// </summary>
    [Flags]
    public enum InventoryItemPropertyChangedFlag
    {
        /// <summary>
        /// Each member is a distinct bit, from 1 up to 128, so all eight flags together are 255.
        /// </summary>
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
