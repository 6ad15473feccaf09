/*
 * One inventory category row in a point-of-sale breakdown, giving quantity and revenue with and
 * without tax.
 */
namespace TalroDor.Web.Data.TransferModels
{
    public class PointOfSalesInventoryCategoryBreakDownTransportModel
    {
        public string Name { get; set; }
        public int Quantity { get; set; }
        public decimal Revenue { get; set; }
        public decimal RevenueWithTax { get; set; }
    }
}
