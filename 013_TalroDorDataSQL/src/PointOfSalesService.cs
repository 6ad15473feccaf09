/*
 * Reads and writes the local point-of-sale data (inventory items, inventory categories and
 * discounts) through a new IceContext for each call, so no entity stays tracked between calls. The
 * read methods filter in the query and call ToList before the context is disposed. They drop
 * soft-deleted rows, and items and discounts are limited to one facility. Each save method is an
 * upsert by Id: it loads the existing rows once, adds unknown entities, copies fields onto known
 * ones, and replaces their link rows. All of that is committed with one SaveChanges at the end.
 * RemoveLocalInventory empties every one of these tables with raw SQL.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using TalroDor.Data.Services;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Data.SQL
{
    public class PointOfSalesService : IPointOfSalesService
    {
        public IEnumerable<InventoryItem> GetInventoryItems(Guid facilityId)
        {
            using (var context = new IceContext())
            {
                // Includes eager-load the category and facility links while the context is open,
                // and ToList materializes them before it is disposed. Only items linked to
                // facilityId that are not soft-deleted are returned.
                return context.InventoryItems
                    .Include(x => x.InventoryCategory)
                    .Include(x => x.InventoryItemFacilities)
                    .Where(x => x.InventoryItemFacilities.Any(f => f.FacilityId == facilityId) && !x.IsDeleted)
                    .ToList();
            }
        }

        public IEnumerable<InventoryCategory> GetInventoryCategories()
        {
            using (var context = new IceContext())
            {
                // Soft-deleted categories are excluded, and no related entities are loaded.
                return context.InventoryCategories.Where(x => !x.IsDeleted).ToList();
            }
        }

        public IEnumerable<Discount> GetDiscounts(Guid facilityId)
        {
            using (var context = new IceContext())
            {
                // The clock is read once, so every discount is tested against the same instant,
                // including when the returned sequence is enumerated again later.
                var now = DateTime.Now;

                // The facility filter runs in SQL, and company-wide discounts pass it whatever
                // facilityId is. The date window is applied in memory after ToList, where AddHours
                // can be called on the loaded values. The window shifts both bounds three hours
                // later: start is inclusive, end is exclusive, and a missing bound leaves that
                // side open. For example, with a start of 09:00 and no end, the discount is
                // returned from 12:00 onward.
                return context.Discounts
                    .Include(x => x.DiscountFacilities)
                    .Include(x => x.DiscountInventoryCategories)
                    .Include(x => x.DiscountInventoryItems)
                    .Where(x => x.IsCompanyWide || x.DiscountFacilities.Any(f => f.FacilityId == facilityId))
                    .ToList()
                    .Where(x => (!x.StartDateTime.HasValue || now >= x.StartDateTime.Value.AddHours(3)) &&
                                (!x.EndDateTime.HasValue || now < x.EndDateTime.Value.AddHours(3)));
            }
        }

        public void SaveInventoryItems(IEnumerable<InventoryItem> inventoryItems)
        {
            using (var context = new IceContext())
            {
                // The whole table is loaded once, soft-deleted rows included, so each lookup below
                // is done in memory and not as a query per item.
                var dbInventoryItems = context.InventoryItems.ToList();

                foreach (var inventoryItem in inventoryItems)
                {
                    var dbInventoryItem = dbInventoryItems.FirstOrDefault(x => x.Id == inventoryItem.Id);

                    if (dbInventoryItem == null)
                    {
                        // An unknown Id is added as a new entity together with the facility links
                        // it already carries.
                        context.InventoryItems.Add(inventoryItem);
                    }
                    else
                    {
                        // Only these scalar fields are copied onto the tracked row, and any other
                        // column keeps its stored value.
                        dbInventoryItem.InventoryCategoryId = inventoryItem.InventoryCategoryId;
                        dbInventoryItem.Inventoried = inventoryItem.Inventoried;
                        dbInventoryItem.InventoryQuantity = inventoryItem.InventoryQuantity;
                        dbInventoryItem.Name = inventoryItem.Name;
                        dbInventoryItem.AllowCustomPrice = inventoryItem.AllowCustomPrice;
                        dbInventoryItem.IsDeleted = inventoryItem.IsDeleted;
                        dbInventoryItem.OwnerId = inventoryItem.OwnerId;

                        // The facility links are replaced wholesale: the old rows are marked for
                        // removal and the incoming set is added. The incoming collection must be
                        // non-null because it goes straight to AddRange.
                        var existingItemFacilities = context.InventoryItemFacilities.Where(x => x.InventoryItemId == inventoryItem.Id);
                        context.InventoryItemFacilities.RemoveRange(existingItemFacilities);
                        context.InventoryItemFacilities.AddRange(inventoryItem.InventoryItemFacilities);
                    }
                }

                // Nothing reaches the database until this call, which writes all staged adds,
                // updates and link replacements together.
                context.SaveChanges();
            }
        }

        public void SaveInventoryCategories(IEnumerable<InventoryCategory> inventoryCategories)
        {
            using (var context = new IceContext())
            {
                // Same upsert pattern as SaveInventoryItems, but categories have no link rows to
                // replace.
                var dbInventoryCategories = context.InventoryCategories.ToList();

                foreach (var inventoryCategory in inventoryCategories)
                {
                    var dbInventoryCategory = dbInventoryCategories.FirstOrDefault(x => x.Id == inventoryCategory.Id);

                    if (dbInventoryCategory == null)
                    {
                        context.InventoryCategories.Add(inventoryCategory);
                    }
                    else
                    {
                        // Only CompanyId, Name and Type are updated on an existing category.
                        dbInventoryCategory.CompanyId = inventoryCategory.CompanyId;
                        dbInventoryCategory.Name = inventoryCategory.Name;
                        dbInventoryCategory.Type = inventoryCategory.Type;
                    }
                }

                context.SaveChanges();
            }
        }

        public void SaveDiscounts(IEnumerable<Discount> discounts)
        {
            using (var context = new IceContext())
            {
                // The local item Ids are used below to keep only those discount-item links whose
                // inventory item exists in this database.
                var dbInventoryItems = context.InventoryItems.ToList();
                var dbDiscounts = context.Discounts.ToList();

                foreach (var discount in discounts)
                {
                    var dbDiscount = dbDiscounts.FirstOrDefault(x => x.Id == discount.Id);

                    if (dbDiscount == null)
                    {
                        // remove discounts (details) where inventory item doesn't exist locally
                        discount.DiscountInventoryItems?.RemoveRange(discount.DiscountInventoryItems.Where(x => !dbInventoryItems.Any(ii => x.InventoryItemId == ii.Id)));

                        // The new discount is added with whatever facility, category and surviving
                        // item links it carries.
                        context.Discounts.Add(discount);
                    }
                    else
                    {
                        // Scalar fields are copied onto the tracked discount. The three link sets
                        // are then replaced below.
                        dbDiscount.CreatedDateTime = discount.CreatedDateTime;
                        dbDiscount.DayOfWeek = discount.DayOfWeek;
                        dbDiscount.CompanyId = discount.CompanyId;
                        dbDiscount.EndDateTime = discount.EndDateTime;
                        dbDiscount.IsCompanyWide = discount.IsCompanyWide;
                        dbDiscount.Name = discount.Name;
                        dbDiscount.OwnerId = discount.OwnerId;
                        dbDiscount.RequiresManager = discount.RequiresManager;
                        dbDiscount.Type = discount.Type;
                        dbDiscount.StartDateTime = discount.StartDateTime;
                        dbDiscount.Value = discount.Value;

                        // Each link set follows the same steps: remove all stored rows for this
                        // discount, then add the incoming ones if the collection is not null. A
                        // null collection therefore leaves the discount with no links of that
                        // kind.
                        var oldDiscountFacilities = context.DiscountFacilities.Where(x => x.DiscountId == discount.Id);
                        context.DiscountFacilities.RemoveRange(oldDiscountFacilities);
                        if (discount.DiscountFacilities != null)
                        {
                            context.DiscountFacilities.AddRange(discount.DiscountFacilities);
                        }

                        var oldDiscountInventoryItems = context.DiscountInventoryItems.Where(x => x.DiscountId == discount.Id);
                        context.DiscountInventoryItems.RemoveRange(oldDiscountInventoryItems);
                        if (discount.DiscountInventoryItems != null)
                        {
                            // Item links are filtered against local inventory here as well,
                            // matching the treatment of new discounts.
                            context.DiscountInventoryItems.AddRange(discount.DiscountInventoryItems.Where(d => dbInventoryItems.Any(x => x.Id == d.InventoryItemId)));
                        }

                        var oldDiscountInventoryCategories = context.DiscountInventoryCategories.Where(x => x.DiscountId == discount.Id);
                        context.DiscountInventoryCategories.RemoveRange(oldDiscountInventoryCategories);
                        if (discount.DiscountInventoryCategories != null)
                        {
                            context.DiscountInventoryCategories.AddRange(discount.DiscountInventoryCategories);
                        }
                    }
                }

                context.SaveChanges();
            }
        }

        public void RemoveLocalInventory()
        {
            using (var context = new IceContext())
            {
                // Each command runs immediately, outside change tracking. Link tables are cleared
                // before the Discounts, InventoryItems and InventoryCategories tables they refer
                // to.
                context.Database.ExecuteSqlCommand("delete from DiscountInventoryItems");
                context.Database.ExecuteSqlCommand("delete from DiscountInventoryCategories");
                context.Database.ExecuteSqlCommand("delete from DiscountFacilities");
                context.Database.ExecuteSqlCommand("delete from Discounts");
                context.Database.ExecuteSqlCommand("delete from InventoryItemFacilities");
                context.Database.ExecuteSqlCommand("delete from InventoryItems");
                context.Database.ExecuteSqlCommand("delete from InventoryCategories");

                // No tracked changes exist at this point, so this call has nothing to write.
                context.SaveChanges();
            }
        }
    }
}
