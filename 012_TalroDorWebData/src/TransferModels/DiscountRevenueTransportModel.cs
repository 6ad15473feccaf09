/*
 * Totals a discount's revenue and quantity, listing its orders and revenue per date. Quantity is a
 * decimal.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
	public class DiscountRevenueTransportModel
	{
		public string Name { get; set; }
		public decimal Revenue { get; set; }
		public decimal Quantity { get; set; }
		public IEnumerable<DiscountRevenueOrderTransportModel> Orders { get; set; }
		public IDictionary<DateTime, decimal> RevenueByDate { get; set; }
	}
}
