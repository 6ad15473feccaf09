using System;
using System.Collections.Generic;
using PelbeNo.Common.Exceptions;

namespace TalroDor.Data.Services
{
    /// <summary>
    /// Interface for the operations and data access of point of sales entities.
    /// </summary>
    public interface IPointOfSalesService
    {
        /// <summary>
        /// Gets the list of inventory items defined for the specified facility and enabled for specified game mode.
        /// </summary>
        /// <returns>The list of inventory items defined for the specified facility and enabled for specified game mode.</returns>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<InventoryItem> GetInventoryItems(Guid facilityId);

        /// <summary>
        /// Gets the list of inventory categories.
        /// </summary>
        /// <returns>The list of inventory categories.</returns>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<InventoryCategory> GetInventoryCategories();

        /// <summary>
        /// Gets the list of discounts including the global or default ones.
        /// </summary>
        /// <returns>The list of defined discounts.</returns>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<Discount> GetDiscounts(Guid facilityId);

        /// <summary>
        /// Saves the specified list of inventory items to the database.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        void SaveInventoryItems(IEnumerable<InventoryItem> inventoryItems);

        /// <summary>
        /// Saves the list of specified inventory categories to the database.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        void SaveInventoryCategories(IEnumerable<InventoryCategory> inventoryCategories);

        /// <summary>
        /// Saves the list of specified discounts to the database.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        void SaveDiscounts(IEnumerable<Discount> discounts);

        /// <summary>
        /// Removes all local inventory categories and inventory items.
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        void RemoveLocalInventory();
    }
}
