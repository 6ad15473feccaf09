/*
 * Wraps a Discount entity. Both constructors leave it settable.
 */
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
	public class DiscountTransportModel
	{
		public DiscountTransportModel() { }

		public DiscountTransportModel(Discount discount)
		{
			Discount = discount;
		}
		public Discount Discount { get; set; }
	}
}
