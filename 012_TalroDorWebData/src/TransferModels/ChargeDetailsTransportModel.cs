/*
 * Holds the price breakdown for charging a session booking and recomputes every total each time it
 * is read. The cost-details constructor copies quantity, unit cost, tax rate, coupon, membership
 * and auto-discount data from a CostDetailsModel. The calculated properties then chain:
 * SubTotalAndDiscount feeds TaxTotal and Total, Total feeds RemainingTotal, and
 * MembershipPurchaseCost feeds the membership figures. Because nothing is cached, changing
 * ItemQuantity, ItemCost, DiscountAmount, IncludeTax or the member flags changes every total at
 * once. UpdateValues works the other way, deriving the unit cost from an order that is already
 * priced.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
    public class ChargeDetailsTransportModel
    {
        private decimal _itemCost;

        /// <summary>
        /// Parameterless setup for binding or manual filling. Tax is included and the gift card and
        /// reservation lists start empty, but AppliedCoupons stays null, unlike in the other
        /// constructor.
        /// </summary>
        public ChargeDetailsTransportModel()
        {
            IncludeTax = true;
            Description = "talroDor Order";
            AppliedGiftCards = new List<GiftCard>();
            AssignedReservationResults = new List<AssignedReservationTransportModel>();
        }

        public ChargeDetailsTransportModel(CostDetailsModel costDetailsModel)
        {
            TaxPercentage = costDetailsModel.FacilitySessionDayTransportModel.Tax;
            ItemQuantity = costDetailsModel.Quantity;
            CouponCode = costDetailsModel.NewCouponCode;
            CouponPlayerId = costDetailsModel.NewCouponPlayerId;
            FacilitySessionId = costDetailsModel.FacilitySessionDayTransportModel.SessionId;
            SessionDate = costDetailsModel.FacilitySessionDayTransportModel.SessionDateTime;
            IncludeTax = true;
            HideCoupons = !costDetailsModel.FacilitySessionDayTransportModel.IsCouponAllowed;
            AppliedCoupons = new List<ApplyCouponResultTransportModel>();
            AppliedGiftCards = new List<GiftCard>();
            AssignedReservationResults = new List<AssignedReservationTransportModel>();
            ItemCost = costDetailsModel.FacilitySessionDayTransportModel.Cost;
            GiftCardValue = costDetailsModel.GiftCardValue ?? decimal.Zero;
            Description = "talroDor Order";
            IsNewMember = costDetailsModel.IsNewMember;
            IsExistingMember = costDetailsModel.IsExistingMember;
            IsActiveMemberToday = costDetailsModel.IsActiveMemberToday;
            CanApplyGroupDiscount = costDetailsModel.CanApplyGroupDiscount;
            ManagerCostOverride = costDetailsModel.CostOverride;
            CostOverrideDiscountId = costDetailsModel.CostOverrideDiscountId;
            // Membership price is the membership inventory item's entry for the session's
            // facility. It is zero when no item was chosen or the item has no entry for that
            // facility.
            MembershipInventoryPrice = costDetailsModel.PurchaseMembershipInventoryItem?.InventoryItemFacilities.FirstOrDefault(f=>f.FacilityId == costDetailsModel.FacilitySessionDayTransportModel.FacilityId)?.Price ?? decimal.Zero;
            OpenPayMerchantId = costDetailsModel.FacilitySessionDayTransportModel.OpenPayMerchantId;
            OpenPayPublicKey = costDetailsModel.FacilitySessionDayTransportModel.OpenPayPublicKey;
            EnableAvs  = costDetailsModel.EnableAvs;

            // Session discounts are copied only when both the id and the amount are present, here
            // and in the next block. Otherwise the ids keep Guid.Empty and the amounts stay zero.
            if (costDetailsModel.FacilitySessionDayTransportModel.MembershipAutoDiscountId.HasValue
             && costDetailsModel.FacilitySessionDayTransportModel.MembershipAutoDiscountAmount.HasValue)
            {
                SessionMembershipDiscountId = costDetailsModel.FacilitySessionDayTransportModel.MembershipAutoDiscountId.Value;
                SessionMembershipDiscountAmount = costDetailsModel.FacilitySessionDayTransportModel.MembershipAutoDiscountAmount.Value;
            }

            if (costDetailsModel.FacilitySessionDayTransportModel.AutoDiscountId.HasValue
             && costDetailsModel.FacilitySessionDayTransportModel.AutoDiscountAmount.HasValue)
            {
                SessionAutoDiscountId = costDetailsModel.FacilitySessionDayTransportModel.AutoDiscountId.Value;
                SessionAutoDiscountAmount = costDetailsModel.FacilitySessionDayTransportModel.AutoDiscountAmount.Value;
            }
        }

        /// <summary>
        /// Never negative. Example: 2 items at 10.00 with a 5.00 discount and no membership or
        /// earlier payment give SubTotalAndDiscount 15.00. At TaxPercentage 0.0825 the tax is
        /// 1.2375, which rounds to 1.24, so Total is 16.24.
        /// </summary>
        public decimal Total { get { return Math.Max(decimal.Zero, (SubTotalAndDiscount + TaxTotal)); } }

        /// <summary>
        /// With IncludeTax off, only the tax on the membership purchase is charged, not the tax on
        /// the session items.
        /// </summary>
        public decimal TaxTotal { get {
                return (IncludeTax) ?
                    TaxTotalRaw : MembershipTaxTotalRaw; } }

        /// <summary>
        /// Zero unless the player is a new member. Unlike TaxTotal, it does not depend on
        /// IncludeTax.
        /// </summary>
        public decimal MembershipTaxTotal { get { return (!IsNewMember) ? decimal.Zero : MembershipTaxTotalRaw; } }

        /// <summary>
        /// TaxPercentage is a fraction and is multiplied directly. Rounding is away from zero, so a
        /// midpoint such as 10.50 at 0.05 (0.525) becomes 0.53, not the 0.52 that rounding to even
        /// would give.
        /// </summary>
        private decimal TaxTotalRaw { get { return Math.Round(SubTotalAndDiscount * TaxPercentage, 2, MidpointRounding.AwayFromZero); } }

        private decimal MembershipTaxTotalRaw { get { return Math.Round(MembershipPurchaseCost * TaxPercentage, 2, MidpointRounding.AwayFromZero); } }

        /// <summary>
        /// Items less the membership cost and earlier payments, floored at zero. Math.Round with
        /// two places and no mode rounds halves to even.
        /// </summary>
        public decimal SubTotal { get { return Math.Round(Math.Max(0M, (ItemQuantity * ItemCost) - MembershipPurchaseCost - PreviousPaymentAmount), 2); } }

        /// <summary>
        /// Base for tax and Total: items minus the discount, plus the membership purchase, minus
        /// earlier payments. The result is floored at zero and rounded to cents.
        /// </summary>
        public decimal SubTotalAndDiscount { get { return Math.Round(Math.Max(0M, (ItemQuantity * ItemCost) - TotalDiscount + MembershipPurchaseCost - PreviousPaymentAmount), 2); } }

        /// <summary>
        /// Amount still owed. Gift card balances are taken off Total and the result is floored at
        /// zero. When membership is charged separately, the membership total is removed as well,
        /// and that step is not floored, so the result can go below zero. Example: Total 16.24 with
        /// a 5.00 gift card and no split gives 11.24.
        /// </summary>
        public decimal RemainingTotal {
            get
            {
                var giftCardsTotal = AppliedGiftCards.Sum(x => x.CurrentValue);
                var remainingTotal = Math.Max(decimal.Zero, Total - giftCardsTotal);
                var membershipTotal = IsSplittingMembershipTransactions ? MembershipTotal : decimal.Zero;

                return remainingTotal - membershipTotal;
            }
        }

        /// <summary>
        /// Price of the new membership plus its tax. It is zero for players who are not new
        /// members.
        /// </summary>
        public decimal MembershipTotal { get { return MembershipTaxTotal + MembershipPurchaseCost; } }

        public decimal? ManagerCostOverride { get; set; }

        public Guid? CostOverrideDiscountId { get; set; }

        public decimal TaxPercentage { get; set; }

        /// <summary>
        /// Negative values are clamped to zero on set, so a negative derived unit cost never
        /// reaches the totals.
        /// </summary>
        public decimal ItemCost {
            get
            {
                return _itemCost;
            }
            set
            {
                _itemCost = value;
                if(_itemCost < decimal.Zero)
                {
                    _itemCost = decimal.Zero;
                }
            }
        }

        public decimal PreviousPaymentAmount { get; set; }

        public bool IncludeTax { get; set; }

        public int ItemQuantity { get; set; }

        public string CouponCode { get; set; }

        public decimal DiscountAmount { get; set; }

        public decimal MembershipDiscountAmount { get; set; }

        public decimal SessionAutoDiscountAmount { get; set; }

        public Guid? DiscountId { get; set; }

        public bool HasMembershipDiscount { get; set; }

        public string CouponMessage { get; set; }

        public string CouponValidationMessage { get; set; }

        public decimal CouponDiscountAmount { get; set; }
        public int CouponPlayerId { get; set; }
        /// <summary>
        /// Formats with the current culture's currency pattern, so 5 becomes "$5.00 off" under
        /// en-US. A zero or negative amount shows the localized none text instead.
        /// </summary>
        public string CouponDiscountAmountDisplay
        {
            get {
                return CouponDiscountAmount <= decimal.Zero ?

                    DisplayResources.None : string.Format("{0:C} off", CouponDiscountAmount); }
        }
        public string ManagerCodeMessage { get; set; }

        public bool HasInvalidManagerCode { get; set; }

        public bool HasInvalidCoupon { get; set; }

        public Guid FacilitySessionId { get; set; }

        public DateTime SessionDate { get; set; }

        public bool HideCoupons { get; set; }

        public int NumberOfUndiscountedReservations { get; set; }

        /// <summary>
        /// Only DiscountAmount counts toward the totals. The coupon, membership and session
        /// auto-discount amounts are not added here.
        /// </summary>
        public decimal TotalDiscount { get { return DiscountAmount; } }

        public IEnumerable<ApplyCouponResultTransportModel> AppliedCoupons { get; set; }

        public IEnumerable<GiftCard> AppliedGiftCards { get; set; }

        public IEnumerable<AssignedReservationTransportModel> AssignedReservationResults { get; set; }

        public string Description { get; set; }

        public decimal GiftCardValue { get; set; }

        public string FacilityReservationNote { get; set; }

        public string FacilityGatewayPaymentSource { get; set; }

        public bool IsNewMember { get; set; }

        public bool IsExistingMember { get; set; }

        /// <summary>
        /// True when the whole positive total is the membership cost plus its tax, meaning the
        /// session items add nothing.
        /// </summary>
        public bool PurchasedMembershipWithFreeSession { get { return IsNewMember && MembershipTotal == Total && Total > 0; } }

        /// <summary>
        /// Charged only when the player is a new member and is not already active today.
        /// </summary>
        public decimal MembershipPurchaseCost { get { return (IsNewMember && !IsActiveMemberToday) ? MembershipInventoryPrice : decimal.Zero; } }

        public decimal SessionMembershipDiscountAmount { get; set; }

        public Guid SessionMembershipDiscountId { get; set; }

        public Guid SessionAutoDiscountId { get; set; }

        public bool CanApplyGroupDiscount { get; set; }

        public bool IsActiveMemberToday { get; set; }

        public bool IsSplittingMembershipTransactions { get; set; }

        public decimal MembershipInventoryPrice { get; set; }

        public DiscountCodeType DiscountCodeType { get; set; }

        public int? ManagerOverrideUserId { get; set; }

        public string OpenPayMerchantId { get; set; }

        public string OpenPayPublicKey { get; set; }

        public bool EnableAvs { get; set; }

        /// <summary>
        /// Takes pricing from a saved order, then labels the charge with the order's number.
        /// </summary>
        public void UpdateValues(Order order, int quantity)
        {
            UpdateValues(order.SubTotal, order.Tax, order.DiscountAmount, quantity);
            Description = $"talroDor Order {order.OrderNumber}";
        }

        /// <summary>
        /// Rebuilds the unit cost as (subTotal + discount) / quantity. For example, subtotal 15.00,
        /// discount 5.00 and quantity 2 give 10.00, and SubTotalAndDiscount then recomputes to
        /// 15.00. DiscountAmount must be set before the division because TotalDiscount reads it. A
        /// quantity of zero throws DivideByZeroException.
        /// </summary>
        public void UpdateValues(decimal subTotal, decimal totalTax, decimal couponDiscount, int quantity)
        {
            DiscountAmount = couponDiscount;
            ItemQuantity = quantity;
            ItemCost = (subTotal + TotalDiscount) / ItemQuantity;
        }
    }
}
