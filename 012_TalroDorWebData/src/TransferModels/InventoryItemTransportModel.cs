/*
 * Wraps a single InventoryItem by reference. The parameterless constructor leaves it null until
 * InventoryItem is set.
 */
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class InventoryItemTransportModel
    {
        #region Constructor

        public InventoryItemTransportModel()
        {
        }

        public InventoryItemTransportModel(InventoryItem inventoryItem)
        {
            InventoryItem = inventoryItem;
        }

        #endregion

        #region Public Properties

        public InventoryItem InventoryItem { get; set; }

        #endregion
    }
}
