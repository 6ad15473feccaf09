/*
 * Company-owned inventory category, classified by InventoryCategoryType and carrying an IsDeleted
 * flag.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IInventoryCategory
    {
        Guid Id { get; set; }

        Guid CompanyId { get; set; }

        string Name { get; set; }

        InventoryCategoryType Type { get; set; }

        bool IsDeleted { get; set; }
    }
}
