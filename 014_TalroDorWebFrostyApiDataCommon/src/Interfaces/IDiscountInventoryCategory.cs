/*
 * Points a discount link at one inventory category id.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IDiscountInventoryCategory
    {
        Guid InventoryCategoryId { get; set; }
    }
}
