/*
 * Revenue-share report data for one year, arranged as locations, then the twelve months of each
 * location, then the inventory items sold in each month. Each item converts its price to USD for
 * totals and shows the original-currency price in its label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Common.Enums;
using TalroDor.Common.Helpers;

namespace TalroDor.Web.Data.TransferModels
{
    public class RevenueShareDataTransportModel
    {
        public int Year { get; set; }

        public List<RevenueShareLocationDataTransportModel> Locations { get; set; } = new List<RevenueShareLocationDataTransportModel>();
    }

    public class RevenueShareLocationDataTransportModel
    {
        public RevenueShareLocationDataTransportModel(int year)
        {
            // Every location starts with twelve month entries, January to December, each dated the
            // first of the month and pointing back to this location. A year outside 1–9999 makes
            // the DateTime constructor throw.
            Months = Enumerable.Range(1, 12).Select(m => new RevenueShareLocationMonthTransportModel(this, new DateTime(year, m, 1))).ToList();
        }

        public Guid Id { get; set; }

        public string CompanyName { get; set; }

        public string LocationName { get; set; }

        public List<RevenueShareLocationMonthTransportModel> Months { get; set; }
    }

    public class RevenueShareLocationMonthTransportModel
    {
        public RevenueShareLocationMonthTransportModel(RevenueShareLocationDataTransportModel location, DateTime monthDateTime)
        {
            Location = location;
            MonthDateTime = monthDateTime;
        }

        public List<RevenueShareInventoryItemTransportModel> InventoryItems { get; set; } = new List<RevenueShareInventoryItemTransportModel>();

        public RevenueShareLocationDataTransportModel Location { get; set; }

        public DateTime MonthDateTime { get; set; }
    }

    public class RevenueShareInventoryItemTransportModel
    {
        public CurrencyType CurrencyType { get; set; }

        public Guid InventoryItemId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The label is the plain name for USD. For any other currency, the price formatted in that
        /// currency is appended in parentheses.
        /// </summary>
        public string NameAndPriceIfNotUSD => CurrencyType == CurrencyType.USD ? Name : $"{Name} ({CurrencyHelper.FormatCurrency(Price, CurrencyType)})";

        public int Tickets { get; set; }

        public decimal Price { get; set; }

        public decimal PriceInUSD => Price * CurrencyHelper.ToUSDConversionMultiplier(CurrencyType);

        /// <summary>
        /// The total is the ticket count times the converted unit price; for example, 4 tickets at
        /// a PriceInUSD of 12.50 gives 50.00.
        /// </summary>
        public decimal AmountInUSD => Tickets * PriceInUSD;
    }
}
