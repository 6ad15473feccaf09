/*
 * Holds revenue figures for one session category, including revenue per date. The average price
 * divides by at least 1, so zero tickets does not throw.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
	public class CompanySessionCategoryRevenueTransportModel
	{
		public string Name { get; set; }
		public int TicketsSold { get; set; }
		public decimal Revenue { get; set; }
		/// <summary>
		/// For example, 120 revenue over 4 tickets gives 30. With 0 tickets the divisor becomes 1,
		/// so the result equals Revenue.
		/// </summary>
		public decimal AverageTicketPrice => Revenue / Math.Max(1, TicketsSold);
		public IDictionary<DateTime, decimal> RevenueByDate { get; set; }
	}
}
