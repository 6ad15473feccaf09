/*
 * Totals revenue with and without tax for one inventory category and session category, and breaks
 * both totals down by date. The per-date dictionaries start empty, so callers can add entries
 * without creating them.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class InventoryCategoryRevenueTransportModel
    {
        public Guid InventoryCategoryId { get; set; }

        public Guid CompanySessionCategoryId { get; set; }

        public string Name { get; set; }

        public decimal Revenue { get; set; }

        public decimal RevenueWithTax { get; set; }

        public IDictionary<DateTime, decimal> RevenueByDate { get; set; } = new Dictionary<DateTime, decimal>();
        public IDictionary<DateTime, decimal> RevenueWithTaxByDate { get; set; } = new Dictionary<DateTime, decimal>();
    }
}
