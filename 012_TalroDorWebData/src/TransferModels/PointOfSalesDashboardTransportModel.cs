/*
 * Holds a facility's point-of-sale revenue report for one UTC time range, split into discount,
 * inventory category, payment method and session category lists, plus tax-exempt sales and manager
 * overrides without tax.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.TransferModels
{
    [Serializable()]
    public class PointOfSalesDashboardTransportModel
    {
        /// <summary>
        /// Starts with empty lists, so serializing or binding an empty model gives no null
        /// collections.
        /// </summary>
        public PointOfSalesDashboardTransportModel()
        {
            InventoryCategoryRevenue = new List<InventoryCategoryRevenueTransportModel>();
            PaymentMethodRevenue = new List<PaymentMethodRevenueTransportModel>();
            DiscountRevenue = new List<DiscountRevenueTransportModel>();
            SessionCategoryRevenue = new List<CompanySessionCategoryRevenueTransportModel>();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one leaves a list null when its source
        /// argument is null.
        /// </summary>
        public PointOfSalesDashboardTransportModel(Facility facility, DateTime utcStart, DateTime utcEnd, IEnumerable<DiscountRevenueTransportModel> discountRevenue, IEnumerable<InventoryCategoryRevenueTransportModel> inventoryCategoryRevenue, IEnumerable<PaymentMethodRevenueTransportModel> paymentMethodRevenue, IEnumerable<CompanySessionCategoryRevenueTransportModel> sessionCategoryRevenue, CompanySessionCategoryRevenueTransportModel taxExemptSales, CompanySessionCategoryRevenueTransportModel nonTaxedManagerOverrides)
        {
            Facility = facility;

            StartDateTime = utcStart;
            EndDateTime = utcEnd;

            // The returned list is a new list, but it holds the same discount objects as the
            // input, so replacing each one's Orders below also changes the caller's objects.
            if (discountRevenue != null)
            {
                DiscountRevenue = discountRevenue.OrderBy(x => x.Name).ToList();
                foreach (var discountSummary in DiscountRevenue)
                {
                    // Orders are sorted by consumed time, and orders with the same consumed time
                    // are sorted by order time.
                    discountSummary.Orders = discountSummary.Orders.OrderBy(x => x.ConsumedDateTime).ThenBy(x => x.DateTime).ToList();
                }
            }

            // Each list is sorted by Name, and a null source gives a null list.
            InventoryCategoryRevenue = inventoryCategoryRevenue?.OrderBy(x => x.Name).ToList();
            PaymentMethodRevenue = paymentMethodRevenue?.OrderBy(x => x.Name).ToList();
            SessionCategoryRevenue = sessionCategoryRevenue?.OrderBy(x => x.Name).ToList();
            TaxExemptSales = taxExemptSales;
            NonTaxedManagerOverrides = nonTaxedManagerOverrides;
        }

        public Facility Facility { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public List<InventoryCategoryRevenueTransportModel> InventoryCategoryRevenue { get; set; }
        public List<PaymentMethodRevenueTransportModel> PaymentMethodRevenue { get; set; }
        public List<DiscountRevenueTransportModel> DiscountRevenue { get; set; }
        public List<CompanySessionCategoryRevenueTransportModel> SessionCategoryRevenue { get; set; }
        public CompanySessionCategoryRevenueTransportModel TaxExemptSales { get; set; }
        public CompanySessionCategoryRevenueTransportModel NonTaxedManagerOverrides { get; set; }
    }
}
