/*
 * Shapes an item revenue report: a facility and a UTC time range, plus each inventory item's
 * category, name and per-date quantity and revenue. Each item also carries a flag for no longer
 * being associated with the facility, which defaults to false.
 */
using System;
using System.Collections.Generic;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class ItemReportTransportModel
    {
        public Facility Facility { get; set; }

        public DateTime UtcStartDateTime { get; set; }

        public DateTime UtcEndDateTime { get; set; }

        public List<InventoryItemRevenueTransportModel> InventoryItems { get; set; }
    }

    public class InventoryItemRevenueTransportModel
    {
        public InventoryItemRevenueTransportModel(InventoryItem item)
        {
            InventoryItemId = item.Id;
            // Reads the item's category name, so InventoryCategory must be loaded, or this throws
            // a NullReferenceException.
            CategoryName = item.InventoryCategory.Name;
            Name = item.Name;
            // Starts empty so callers can fill it with one entry per date.
            RevenueByDate = new List<InventoryItemDateRevenueTransportModel>();
        }

        public Guid InventoryItemId { get; set; }

        public string CategoryName { get; set; }

        public string Name { get; set; }

        public bool NoLongerAssociatedWithFacility { get; set; } = false;

        public List<InventoryItemDateRevenueTransportModel> RevenueByDate { get; set; }
    }

    public class InventoryItemDateRevenueTransportModel
    {
        public InventoryItemDateRevenueTransportModel(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; set; }

        public int Quantity { get; set; }

        public decimal Revenue { get; set; }
    }
}
