/*
 * Prices one checkout that combines a session booking with an optional membership, then spreads
 * gift cards over the result. The constructor copies costs and tax flags from the session and cost
 * details, keeps only discounts and coupons with a positive quantity, and calls ApplyGiftCards
 * last. Gift cards need that order because they read Total, which is built from every other
 * property. The session and membership totals are computed on each read. AppliedGiftCards is
 * filled only once, so later property changes do not re-spread the cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
	public class ChargeDetailsTransportModelV2
	{
		public ChargeDetailsTransportModelV2(int ownerId, CostDetailsModelV2 costDetails, FacilitySessionDayTransportModel session, InventoryItem membershipInventoryItem, List<GiftCard> giftCards, List<CouponAppliedTransportModel> coupons, List<DiscountAppliedTransportModel> discounts, string error)
		{
			OwnerId = ownerId;
			Error = error;
			ReservationNote = session.ReservationNote;
			// A session the user has already paid in full is charged at zero. Any other cost
			// passes through the ItemCost setter, which clamps negatives to zero.
			ItemCost = session.IsUserFullPaid ? 0.00M : session.Cost;
			ItemQuantity = costDetails.Quantity;
			// A cost-override discount decides taxability through its own flag. Without one, the
			// session's flag is used.
			SessionIncludeTax = costDetails.CostOverrideDiscountId.HasValue ? costDetails.CostOverrideAddTax : session.IncludeTax;
			TaxPercentage = session.TaxPercentage;
			// This flag is set for any membership item, even for an existing member whose
			// membership price is left at zero below.
			SaveCreditCardForMembership = membershipInventoryItem != null;
			if (membershipInventoryItem != null && session.IsExistingMember == false)
			{
				// First throws if the membership item has no entry for the session's facility.
				var facility = membershipInventoryItem.InventoryItemFacilities.First(x => x.FacilityId == session.FacilityId);
				MembershipIncludeTax = facility.Taxable;
				MembershipSubTotal = facility.Price;
			}
			// Zero-quantity entries are dropped so that they add nothing to SessionTotalDiscount.
			AppliedDiscounts = discounts.Where(x => x.Quantity > 0).ToList();
			AppliedCoupons = coupons.Where(x => x.Quantity > 0).ToList();
			// This must stay last, since the gift-card split reads Total, which needs the costs,
			// tax and discounts set above. PreviousPaymentTotal is still at its default of zero
			// here.
			ApplyGiftCards(giftCards);
		}

		public string Error { get; set; }
		public int OwnerId { get; set; }
		public string ReservationNote { get; set; }
		public decimal TaxPercentage { get; set; }

		public bool MembershipIncludeTax { get; set; }

		public decimal MembershipSubTotal { get; set; }

		/// <summary>
		/// TaxPercentage is multiplied directly, so it works as a fraction. For example, 0.08 on
		/// 50.00 gives 4.00, rounded to cents with midpoints going away from zero.
		/// </summary>
		public decimal MembershipTaxTotal => MembershipIncludeTax ? Math.Round(MembershipSubTotal * TaxPercentage, 2, MidpointRounding.AwayFromZero) : 0.00M;

		public decimal MembershipTotal => Math.Max(0.00M, MembershipSubTotal + MembershipTaxTotal);

		private decimal _itemCost;

		public decimal ItemCost
		{
			get { return _itemCost;}
			set { _itemCost = Math.Max(value, 0.00M);}
		}

		public int ItemQuantity { get; set; }

		public decimal PreviousPaymentTotal { get; set; }
		
		public bool SessionIncludeTax { get; set; }
		
		/// <summary>
		/// This is the pre-discount amount still owed, floored at zero. For example, 2 × 25.00 −
		/// 10.00 paid = 40.00.
		/// </summary>
		public decimal SessionSubTotal => Math.Round(Math.Max(0.00M, (ItemQuantity * ItemCost) - PreviousPaymentTotal), 2);

		public decimal SessionTotalDiscount => AppliedDiscounts.Sum(x => x.TotalDiscount) + AppliedCoupons.Sum(x => x.TotalDiscount);

		/// <summary>
		/// Discounts come off before tax and the result cannot go negative. For example, 2 × 25.00
		/// − 10.00 discount = 40.00. At a rate of 0.08 this gives tax of 3.20 and a SessionTotal of
		/// 43.20.
		/// </summary>
		public decimal SessionSubTotalAndDiscount => Math.Round(Math.Max(0.00M, (ItemQuantity * ItemCost) - SessionTotalDiscount - PreviousPaymentTotal), 2);
		public decimal SessionTaxTotal => SessionIncludeTax ? Math.Round(SessionSubTotalAndDiscount * TaxPercentage, 2, MidpointRounding.AwayFromZero) : 0.00M;

		public decimal SessionTotal => Math.Max(0.00M, SessionSubTotalAndDiscount + SessionTaxTotal);

		public decimal SubTotal => MembershipSubTotal + SessionSubTotal;

		public decimal TotalDiscount => SessionTotalDiscount;
		public decimal SubTotalAndDiscount => MembershipSubTotal + SessionSubTotalAndDiscount;

		public decimal TaxTotal => MembershipTaxTotal + SessionTaxTotal;

		public decimal Total => MembershipTotal + SessionTotal;
		
		public bool SaveCreditCardForMembership { get; set; }
		public List<CouponAppliedTransportModel> AppliedCoupons { get; set; }
		public List<DiscountAppliedTransportModel> AppliedDiscounts { get; set; }
		public List<GiftCardAppliedTransportModel> AppliedGiftCards { get; set; }

		/// <summary>
		/// Cards are used smallest value first, and each takes as much of the remaining Total as it
		/// can. For example, with a Total of 50 and cards of 20 and 40, 20 is applied and then 30.
		/// Any further card is skipped.
		/// </summary>
		private void ApplyGiftCards(List<GiftCard> giftCards)
		{
			AppliedGiftCards = new List<GiftCardAppliedTransportModel>();
			foreach (var giftCard in giftCards.OrderBy(x => x.CurrentValue))
			{
				var totalRemaining = Total - AppliedGiftCards.Sum(x => x.AmountApplied);
				if (totalRemaining <= 0)
				{
					break;
				}
				var applied = Math.Min(totalRemaining, giftCard.CurrentValue);
				AppliedGiftCards.Add(new GiftCardAppliedTransportModel(giftCard, applied));
			}
		}
	}
}
