using System;
using System.ComponentModel.DataAnnotations;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Data
{
    /// <summary>
    /// Local copy of a point of sale inventory category (table dbo.InventoryCategories).
    /// </summary>
    public class InventoryCategory
    {
        [Key, ScaffoldColumn(false)]
        public Guid Id { get; set; }
        public Guid CompanyId { get; set; }
        public string Name { get; set; }
        public InventoryCategoryType Type { get; set; }
        public bool IsDeleted { get; set; }
    }
}
