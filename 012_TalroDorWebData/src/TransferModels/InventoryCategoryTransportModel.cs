/*
 * Transfers an inventory category's id, company id, name and type. The parameterless constructor
 * leaves all four at their defaults, while the other constructor copies them from an
 * InventoryCategory, after which changes to either object do not affect the other.
 */
using System;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class InventoryCategoryTransportModel
    {
        #region Constructors

        public InventoryCategoryTransportModel()
        {
        }

        public InventoryCategoryTransportModel(InventoryCategory inventoryCategory)
        {
            Id = inventoryCategory.Id;
            CompanyId = inventoryCategory.CompanyId;
            Name = inventoryCategory.Name;
            Type = inventoryCategory.Type;
        }

        #endregion

        #region Public Properties

        public Guid Id { get; set; }

        public Guid CompanyId { get; set; }

        public string Name { get; set; }

        public InventoryCategoryType Type { get; set; }

        #endregion
    }
}
