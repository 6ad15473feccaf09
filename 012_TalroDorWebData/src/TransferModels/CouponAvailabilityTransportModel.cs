/*
 * Tracks how much of one coupon can still be assigned during checkout. The coupon's per-item
 * discount is worked out once, for a single item at the given cost. AmountAssigned starts at 0 and
 * callers raise it. HasAvailability stays true only while fewer have been assigned than the coupon
 * has remaining. PlayerIdsAssigned starts empty; its getter is read-only, but the list itself can
 * still be changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
	public class CouponAvailabilityTransportModel
	{
		public CouponAvailabilityTransportModel(Coupon coupon, IEnumerable<int> availablePlayerIds, decimal itemCost)
		{
			Id = coupon.Id;
			RedeemCode = coupon.RedeemCode;
			AmountRemaining = coupon.CurrentAmountRemaining;
			PlayerIdsAssigned = new List<int>();
			ItemDiscount = coupon.CouponGroup.GetRawDiscount(itemCost, 1);
			// Either the unique-redemption or the new-redemption restriction ties the coupon to
			// specific players.
			IsRestrictedToPlayers = coupon.CouponGroup.IsRestrictedToUniqueRedemption || coupon.CouponGroup.IsRestrictedToNewRedemption;
			AvailablePlayers = availablePlayerIds.ToList();
		}

		public Guid Id { get; }
		public string RedeemCode { get; }
		public int AmountRemaining { get; }
		public List<int> PlayerIdsAssigned { get; }
		public int AmountAssigned { get; set; }
		
		public bool HasAvailability => AmountAssigned < AmountRemaining;
		public decimal ItemDiscount { get; set; }
		/// <summary>
		/// For example, a 5.00 item discount with 3 assigned gives 15.00.
		/// </summary>
		public decimal TotalDiscount => ItemDiscount * AmountAssigned;
		public bool IsRestrictedToPlayers { get; set; }
		public List<int> AvailablePlayers { get; set; }
	}
}
