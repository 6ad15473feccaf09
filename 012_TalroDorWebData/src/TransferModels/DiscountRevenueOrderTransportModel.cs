/*
 * Describes one order line that used a discount, with its order id, number, quantity, item name,
 * applying owner and times.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
	public class DiscountRevenueOrderTransportModel
	{
		public int OrderNumber { get; set; }
		public int Quantity { get; set; }
		public string OrderItemName { get; set; }
		public string OwnerWhoAppliedDiscount { get; set; }
		public DateTime DateTime { get; set; }
		public DateTime? ConsumedDateTime { get; set; }
		public Guid OrderId { get; set; }
	}
}
