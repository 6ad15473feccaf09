/*
 * Records a redeemed coupon as a per-item discount applied to a quantity, along with the player
 * ids it covers. The player ids are copied into a new list, and null becomes an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.TransferModels
{
	public class CouponAppliedTransportModel
	{
		public CouponAppliedTransportModel(string redeemCode, decimal itemDiscount, int quantity, IEnumerable<int> appliedPlayerIds = null)
		{
			RedeemCode = redeemCode;
			ItemDiscount = itemDiscount;
			AppliedPlayerIds = appliedPlayerIds?.ToList() ?? new List<int>();
			Quantity = quantity;
		}

		public string RedeemCode { get; set; }
		public List<int> AppliedPlayerIds { get; set; }
		public int Quantity { get; set; }
		public decimal ItemDiscount { get; set; }
		/// <summary>
		/// Quantity is stored apart from AppliedPlayerIds and is not derived from it. For example,
		/// 3 × 5.00 = 15.00.
		/// </summary>
		public decimal TotalDiscount => Quantity * ItemDiscount;
	}
}
