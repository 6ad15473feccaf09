/*
 * Holds the inputs for working out a reservation's cost: quantity, date, coupons, gift cards,
 * player assignments, a manager cost override and membership state. The model is either filled
 * from a reservation transport model and a session-day transport model or built empty. Derived
 * properties decide whether a group discount may apply and whether the coupon count has reached
 * the quantity. Helpers compute the manager discount and track coupon use. Coupons are appended
 * with Add and counted by redeem code, so each entry also records which player and slot received
 * the code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.Models
{
    public class CostDetailsModel
    {
        public const int MinQuantityForGroupDiscount = 10;
        public const int GroupDiscountAmountPerPlayer = 5;

        /// <summary>
        /// Null collections on the reservation become empty lists. ToList and Select build new
        /// lists, so edits here leave the transport model's collections alone. The membership and
        /// AVS flags come from the session-day model, not from the reservation.
        /// </summary>
        public CostDetailsModel(ReservationTransportModel reservationTransportModel, FacilitySessionDayTransportModel facilitySessionDayTransportModel, Int32? playerId, int ownerId, InventoryItem purchaseMembershipInventoryItem)
        {
            FacilitySessionDayTransportModel = facilitySessionDayTransportModel;
            FacilitySessionId = reservationTransportModel.FacilitySessionId;
            PlayerId = playerId;
            OwnerId = ownerId;
            SessionDate = reservationTransportModel.SessionDate;
            Quantity = reservationTransportModel.Quantity;
            NewCouponCode = reservationTransportModel.CouponCode;
            AppliedCouponCodes = reservationTransportModel.AppliedCouponCodes?.ToList() ?? new List<AppliedCouponTransportModel>();
            AppliedGiftCards = reservationTransportModel.AppliedGiftCards?.ToList() ?? new List<string>();
            AssignedPlayerIds = reservationTransportModel.AssignedPlayerIds?.Select(x => new AssignedPlayerTransportModel { PlayerId = x.PlayerId, SlotId = x.SlotId }).ToList() ?? new List<AssignedPlayerTransportModel>();
            UserId = reservationTransportModel.UserId;
            CostOverride = reservationTransportModel.CostOverride;
            CostOverrideAddTax = reservationTransportModel.CostOverrideAddTax;
            CostOverrideManagerCode = reservationTransportModel.CostOverrideManagerCode;
            CostOverrideDiscountId = reservationTransportModel.CostOverrideDiscountId;
            IsNewMember = reservationTransportModel.IsNewMember;
            IsExistingMember = facilitySessionDayTransportModel.IsExistingMember;
            IsActiveMemberToday = facilitySessionDayTransportModel.IsActiveMemberToday;
            EnableAvs = facilitySessionDayTransportModel.EnableAvs;
            PurchaseMembershipInventoryItem = purchaseMembershipInventoryItem;
        }

        /// <summary>
        /// The lists are created here so Add and the count helpers work.
        /// FacilitySessionDayTransportModel stays null, which makes CanApplyGroupDiscount false.
        /// </summary>
        public CostDetailsModel()
        {
            AppliedCouponCodes = new List<AppliedCouponTransportModel>();
            AppliedGiftCards = new List<String>();
            AssignedPlayerIds = new List<AssignedPlayerTransportModel>();
        }

        public List<AppliedCouponTransportModel> AppliedCouponCodes { get; set; }

        public List<String> AppliedGiftCards { get; set; }

        public List<AssignedPlayerTransportModel> AssignedPlayerIds { get; set; }

        public Decimal? CostOverride { get; set; }

        public bool CostOverrideAddTax { get; set; }

        public String CostOverrideManagerCode { get; set; }

        public Guid? CostOverrideDiscountId { get; set; }

        public FacilitySessionDayTransportModel FacilitySessionDayTransportModel { get; set; }

        public Guid FacilitySessionId { get; set; }

        public String NewCouponCode { get; set; }

        public Int32 NewCouponPlayerId { get; set; }

        public Int32 Quantity { get; set; }

        public DateTime SessionDate { get; set; }

        public Int32 UserId { get; set; }

        public String GiftCardCode { get; set; }

        public Decimal? GiftCardValue { get; set; }

        public Boolean IsNewMember { get; set; }

        public Boolean IsExistingMember { get; set; }

        public Boolean EnableAvs { get; set; }

        public Boolean IsActiveMemberToday { get; set; }

        public Boolean CanApplyGroupDiscount
        {
            get
            {
                // All three conditions must hold: an extreme session, at least 10 units, and
                // coupons allowed. A null session-day model gives false. For example, quantity 12
                // with both flags true passes, while quantity 9 fails.
                return (FacilitySessionDayTransportModel?.IsTalroDorExtreme == true && Quantity >= MinQuantityForGroupDiscount) ? (FacilitySessionDayTransportModel?.IsCouponAllowed ?? false) : false;
            }
        }

        public Boolean IsCouponLimitExceeded
        {
            get
            {
                // With 3 coupons and quantity 3 this is already true, so one coupon per unit is
                // the limit. A quantity of 0 always reports the limit as exceeded.
                return (AppliedCouponCodes?.Count ?? 0) >= Quantity;
            }
        }

        public Int32? PlayerId { get; set; }

        public int OwnerId { get; set; }

        public InventoryItem PurchaseMembershipInventoryItem { get; set; }

        public Int32 ActiveReservationSlotId { get; set; }

        /// <summary>
        /// The discount is the list price minus the override: cost 25, quantity 4 and override 80
        /// give 100 - 80 = 20. Calling it without an override throws InvalidOperationException.
        /// </summary>
        public Decimal GetManagerDiscount()
        {
            if (!CostOverride.HasValue)
                throw new System.InvalidOperationException();

            return FacilitySessionDayTransportModel.Cost * Quantity - CostOverride.Value;
        }

        public void Add(string appliedCouponCode, Int32 playerId, int slotId, DiscountCodeType type)
        {
            AppliedCouponCodes.Add(new AppliedCouponTransportModel() { PlayerId = playerId, RedeemCode = appliedCouponCode, SlotId = slotId, Type = type });
        }

        public int GetCountCouponIsCurrentlyUsed(string redeemCode)
        {
            // The match ignores case under the invariant culture, so "abc" and "ABC" count as the
            // same code.
            return AppliedCouponCodes.Count(x => x.RedeemCode.Equals(redeemCode, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
