/*
 * Prices a booking request for a facility session: it takes the requested quantity, players,
 * coupon codes, gift cards and an optional manager override, and builds a charge-details transport
 * model. ToChargeDetailsWithData loads the session, then GetDiscounts chooses either a manager
 * override or a stack of membership, automatic and group discounts. GetCoupons then spreads
 * coupons over per-unit slots built by GetPlayerDiscountSlots. Slots change the shared discount
 * and coupon objects as coupons are applied, so the discount list handed to the charge model
 * already has coupon-covered units taken out, and discounts must be worked out before coupons.
 */
namespace TalroDor.Web.Data.Models
{
    using TalroDor.Common;
    using TalroDor.Web.Common;
    using TalroDor.Web.Data.Enums;
    using TalroDor.Web.FrostyApi.Data.Common.Enums;
    using TalroDor.Web.Data.Services;
    using TalroDor.Web.Data.TransferModels;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    public class CostDetailsModelV2
    {
        /// <summary>
        /// Id given to the group discount added in GetDiscounts; it is fixed here instead of being
        /// loaded through the facility service.
        /// </summary>
        private readonly Guid _extremeAutoGroupDiscountId = new Guid("F25723C9-F9C3-4A62-A84A-9D6B888A5F1B");

        #region Constructor
        /// <summary>
        /// The lists start empty so the methods below can call Contains, Any and Insert on them
        /// without null checks.
        /// </summary>
        public CostDetailsModelV2()
        {
            AssignedPlayerIds = new List<int>();
            CouponCodes = new List<string>();
            GiftCards = new List<string>();
        }
        #endregion


        #region Properties
        public bool IsNewMember { get; set; }

        public Guid? PlayerAlternateId { get; set; }

        public Guid FacilitySessionId { get; set; }
        public DateTime SessionDate { get; set; }
        public int Quantity { get; set; }
        public List<int> AssignedPlayerIds { get; set; }

        public List<string> CouponCodes { get; set; }

        public List<string> GiftCards { get; set; }

        /// <summary>
        /// Requested total for all Quantity units, not a per-unit price; GetDiscounts turns it into
        /// a per-unit discount.
        /// </summary>
        public decimal? CostOverride { get; set; }

        public bool CostOverrideAddTax { get; set; }

        public string CostOverrideManagerCode { get; set; }

        /// <summary>
        /// Either set by the caller to pick an existing discount, or filled in by GetDiscounts with
        /// the company's manager override discount when only CostOverride is given.
        /// </summary>
        public Guid? CostOverrideDiscountId { get; set; }

        #endregion



        #region Methods
        /// <summary>
        /// Same pricing as ToChargeDetailsWithData, keeping only the charge model and dropping the
        /// loaded session and membership item.
        /// </summary>
        public ChargeDetailsTransportModelV2 ToChargeDetails(int ownerId, bool isPlayer, bool hasEmployeeAccess, IMembershipService membershipService, IFacilityService facilityService, ICouponService couponService, ITransactionService transactionService)
            => ToChargeDetailsWithData(ownerId, isPlayer, hasEmployeeAccess, membershipService, facilityService, couponService, transactionService).Item1;

        /// <summary>
        /// Changes this instance while pricing: the owner may be added to AssignedPlayerIds,
        /// IsNewMember is cleared for non-players and CostOverrideDiscountId may be filled in. The
        /// loaded session and membership-fee item are returned as well, so callers need not load
        /// them again.
        /// </summary>
        public (ChargeDetailsTransportModelV2, FacilitySessionDayTransportModel, InventoryItem) ToChargeDetailsWithData(int ownerId, bool isPlayer, bool hasEmployeeAccess, IMembershipService membershipService, IFacilityService facilityService, ICouponService couponService, ITransactionService transactionService)
        {
            // A player booking always includes the player, inserted first so their slot comes
            // first when GetCoupons sorts slots and ties keep list order.
            if (isPlayer && !AssignedPlayerIds.Contains(ownerId))
                AssignedPlayerIds.Insert(0, ownerId);

            // Only a player can join as a new member; for other bookings the flag is forced false,
            // which also skips the membership fee item and the new-member discount.
            IsNewMember = isPlayer && IsNewMember;



            var session = facilityService.GetFacilitySessionDay(FacilitySessionId, SessionDate, ownerId, false, true);
            var membershipFeeInventoryItem = IsNewMember ? membershipService.GetFacilityMembershipInventoryItem(session.FacilityId) : null;
            // Gift cards are looked up only when codes were given.
            var giftCards = GiftCards.Any() ? facilityService.GetGiftCards(GiftCards).ToList() : new List<GiftCard>();

            var discounts = GetDiscounts(ownerId, hasEmployeeAccess, session, transactionService, facilityService, membershipService);
            // Coupons must come after discounts, because GetCoupons reads discount amounts and
            // takes units away from discounts.
            var coupons = GetCoupons(session, discounts, couponService);


            // Set when an override total was asked for but no ManagerOverride discount resulted,
            // for example without employee access, with an unknown manager code, or with a
            // discount id that is not valid for this session.
            string costOverrideError = CostOverride.HasValue && discounts.All(x => x.DiscountType != DiscountType.ManagerOverride) ? PelbeNo.Common.Languages.DisplayResources.InvalidManagerCode : null;
            
            var chargeDetails = new ChargeDetailsTransportModelV2(ownerId, this, session, membershipFeeInventoryItem, giftCards, coupons, discounts, costOverrideError);
            return (chargeDetails, session, membershipFeeInventoryItem);
        }

        /// <summary>
        /// Returns either the manager override alone (early return) or any mix of member, automatic
        /// and group discounts.
        /// </summary>
        private List<DiscountAppliedTransportModel> GetDiscounts(int ownerId, bool hasEmployeeAccess, FacilitySessionDayTransportModel session, ITransactionService transactionService, IFacilityService facilityService, IMembershipService membershipService)
        {
            var discounts = new List<DiscountAppliedTransportModel>();

            // The manager is looked up only for employees who asked for an override; a null result
            // falls through to the normal discounts.
            var costOverrideManager = (CostOverride.HasValue || CostOverrideDiscountId.HasValue) && hasEmployeeAccess ? facilityService.GetManagerFromCode(FacilitySessionId, CostOverrideManagerCode) : null;
            if(costOverrideManager != null)
            {
                if (!CostOverrideDiscountId.HasValue && CostOverride.HasValue)
                {
                    var managerDiscount = transactionService.GetManagerOverrideDiscount(session.CompanyId);
                    CostOverrideDiscountId = managerDiscount.Id;

                    // Per-unit difference between list price and requested total, e.g. Cost 20,
                    // Quantity 3, CostOverride 45 gives (60 - 45) / 3 = 5 off each of 3 units.
                    var overrideDiff = ((session.Cost * Quantity) - CostOverride.Value) / Quantity;
                    discounts.Add(new DiscountAppliedTransportModel(PelbeNo.Common.Languages.DisplayResources.Override, overrideDiff, Quantity, CostOverrideDiscountId.Value, DiscountType.ManagerOverride));
                }
                else if(CostOverrideDiscountId.HasValue)
                {
                    var discount = facilityService.GetDiscount(CostOverrideDiscountId.Value);
                    if (discount != null && discount.IsValidFor(session.FacilityId, session.SessionDateTime, session.TimeZoneInfo))
                    {
                        // The raw discount is taken for a single unit at the session cost and then
                        // applied to Quantity units.
                        var overrideDiff = discount.GetRawDiscount(session.Cost, 1m);
                        discounts.Add(new DiscountAppliedTransportModel(discount.Name, overrideDiff, Quantity, CostOverrideDiscountId.Value, DiscountType.ManagerOverride));
                    }
                }

                // An override excludes every automatic discount, and GetCoupons also skips coupons
                // when one is present.
                return discounts;
            }

            if (session.MembershipAutoDiscountId.HasValue)
            {
                // Assigned players who are members at the session time; each gets one unit at the
                // member rate.
                var membersInvoiced = membershipService.GetMembers(AssignedPlayerIds, session.SessionDateTime).Select(x => x.UserId).ToList();
                if (membersInvoiced.Any() || IsNewMember)
                {
                    var memberDiscount = facilityService.GetDiscount(session.MembershipAutoDiscountId.Value);
                    if (memberDiscount.IsValidFor(session.FacilityId, session.SessionDateTime, session.TimeZoneInfo) && memberDiscount.IsFixedOrPercentage)
                    {
                        // The owner joining now is added so they also get the member rate; the All
                        // check keeps them from being counted twice.
                        if (IsNewMember && membersInvoiced.All(x => x != ownerId))
                            membersInvoiced.Add(ownerId);

                        // Quantity equals the number of members, one unit each, and those ids are
                        // recorded so later discounts skip them.
                        discounts.Add(new DiscountAppliedTransportModel(PelbeNo.Common.Languages.DisplayResources.MemberDiscount, memberDiscount.GetRawDiscount(session.Cost, 1m), membersInvoiced.Count, memberDiscount.Id, memberDiscount.Type, membersInvoiced));
                    }
                }
            }

            if (session.AutoDiscountId.HasValue)
            {
                var autoDiscount = facilityService.GetDiscount(session.AutoDiscountId.Value);
                if (autoDiscount.IsValidFor(session.FacilityId, session.SessionDateTime, session.TimeZoneInfo) && autoDiscount.IsFixedOrPercentage)
                {
                    // The automatic discount covers only units not already discounted, e.g.
                    // Quantity 5 with 2 members gives 3.
                    var unassignedAmount = Quantity - discounts.Sum(x => x.Quantity);
                    if(unassignedAmount > 0)
                    {
                        var alreadyDiscountedPlayersIds = discounts.SelectMany(x => x.AppliedPlayerIds);
                        // There may be fewer remaining players than units; GetPlayerDiscountSlots
                        // turns the shortfall into unnamed slots tied to this discount.
                        var playersToApply = AssignedPlayerIds.Where(x => !alreadyDiscountedPlayersIds.Contains(x)).ToList();
                        discounts.Add(new DiscountAppliedTransportModel(PelbeNo.Common.Languages.DisplayResources.AutoDiscount, autoDiscount.GetRawDiscount(session.Cost, 1m), unassignedAmount, autoDiscount.Id, autoDiscount.Type, playersToApply));
                    }
                }
            }

            // Group discount for bookings of 10 or more units when the session has the extreme
            // flag and allows coupons.
            if(session.IsTalroDorExtreme && session.IsCouponAllowed && Quantity >= 10)
            {
                // Discounts of 5 or more per unit are kept, since the flat 5 group discount would
                // not beat them, and their units are left out of the group count.
                var alreadyDiscounted = discounts.Where(x => x.ItemDiscount >= 5m).ToList();
                int amountToApply = Quantity - alreadyDiscounted.Sum(x => x.Quantity);

                // E.g. Quantity 12 with 3 member units at 6 off leaves 9, so no group discount;
                // with 2 such units it leaves 10 and the group discount applies.
                if (amountToApply >= 10)
                {
                    // Smaller discounts are dropped so no unit is discounted twice; the group
                    // discount takes over their units.
                    discounts.Except(alreadyDiscounted).ToList().ForEach(x => discounts.Remove(x));

                    var alreadyDiscountedPlayersIds = discounts.SelectMany(x => x.AppliedPlayerIds);
                    var playersToApply = AssignedPlayerIds.Where(x => !alreadyDiscountedPlayersIds.Contains(x)).ToList();
                    discounts.Add(new DiscountAppliedTransportModel(PelbeNo.Common.Languages.DisplayResources.GroupDiscount, 5m, amountToApply, _extremeAutoGroupDiscountId, DiscountType.AutoGroupDiscount, playersToApply));
                }
            }

            return discounts;
        }

        private List<CouponAppliedTransportModel> GetCoupons(FacilitySessionDayTransportModel session, List<DiscountAppliedTransportModel> discounts, ICouponService couponService)
        {
            if (!CouponCodes.Any() || !session.IsCouponAllowed)
                return new List<CouponAppliedTransportModel>();

            if (discounts.Any(x => x.DiscountType == DiscountType.ManagerOverride))
                return new List<CouponAppliedTransportModel>();

            // Coupons with no uses left are dropped before slots are built.
            var couponAvailabilities = couponService.GetCoupons(session.FacilityId, CouponCodes, AssignedPlayerIds, session.Cost).Where(x => x.AmountRemaining > 0).ToList();

            var playerDiscountSlots = GetPlayerDiscountSlots(discounts, couponAvailabilities);
            // Each pass gives one slot a coupon and clears that slot's options, filling the most
            // constrained slots first.
            while (playerDiscountSlots.Any(x => x.AppliedCoupon == null && x.CouponAvailability.Any(ca => ca.HasAvailability)))
            {
                var playerDiscountSlot = playerDiscountSlots
                                                .Where(x => x.AppliedCoupon == null && x.CouponAvailability.Count > 0)
                                                .OrderBy(x => x.CouponAvailability.Count)   //Best Effort to apply coupons to slots, where slots have lowest number of available available to it. Therefore choose slots first that have lowest availability, since it ay eliminated availability to other slots
                                                .ThenBy(x => x.DiscountAmount)              //If two of the same "availability amounts", chooses the cheaper discount, since it is less likely assignable for coupon
                                                .First();


                // On the chosen slot, prefer the largest discount, then the coupon with the fewest
                // uses left.
                var couponToAssign = playerDiscountSlot.CouponAvailability
                                        .OrderByDescending(x => x.ItemDiscount)
                                        .ThenBy(x => x.AmountRemaining)
                                        .First();

                playerDiscountSlot.ApplyCoupon(couponToAssign);

                // A used-up coupon is removed from every slot's options so it cannot be picked
                // again.
                if (!couponToAssign.HasAvailability)
                {
                    playerDiscountSlots.ForEach(x => x.CouponAvailability.Remove(couponToAssign));
                }
            }

            // Coupons may have taken units from the group discount; once it covers fewer than 10
            // units it no longer qualifies and is removed.
            var currentAppliedTalroDorXGroupDiscount = discounts.FirstOrDefault(x => x.DiscountType == DiscountType.AutoGroupDiscount && x.Quantity < 10);
            if(currentAppliedTalroDorXGroupDiscount != null)
            {
                discounts.Remove(currentAppliedTalroDorXGroupDiscount);
            }

            // Only coupons given to at least one unit are returned, with the number of units they
            // cover.
            return couponAvailabilities.Where(x => x.AmountAssigned > 0).Select(x => new CouponAppliedTransportModel(x.RedeemCode, x.ItemDiscount, x.AmountAssigned, x.AvailablePlayers)).ToList();
        }

        /// <summary>
        /// Builds one slot per unit: one per assigned player with that player's discount, one per
        /// discounted unit that names no player, and plain slots for whatever is left up to
        /// Quantity.
        /// </summary>
        private List<PlayerDiscountSlot> GetPlayerDiscountSlots(List<DiscountAppliedTransportModel> discounts, List<CouponAvailabilityTransportModel> coupons)
        {
            var discountSlots = AssignedPlayerIds.Select(x => new PlayerDiscountSlot(x, discounts, coupons)).ToList();

            var multiAmountDiscounts = discounts.Where(x => x.Quantity - x.AppliedPlayerIds.Count > 0);
            foreach (var discountNoPlayers in multiAmountDiscounts)
            {
                var playerSlotCount = discountNoPlayers.Quantity - discountNoPlayers.AppliedPlayerIds.Count;
                discountSlots.AddRange(Enumerable.Range(0, playerSlotCount).Select(x => new PlayerDiscountSlot(discountNoPlayers, coupons)));
            }

            // E.g. Quantity 5 and 2 players sharing an automatic discount for 4 units give 2
            // player slots, 2 unnamed discount slots and 1 plain slot.
            int remainingSlots = Quantity - discountSlots.Count;
            if (remainingSlots > 0)
                discountSlots.AddRange(Enumerable.Range(0, remainingSlots).Select(x => new PlayerDiscountSlot(coupons)));


            return discountSlots;
        }
        #endregion

        /// <summary>
        /// One booked unit, holding the discount on it and the coupons that would give more off
        /// than that discount.
        /// </summary>
        private class PlayerDiscountSlot
        {
            public PlayerDiscountSlot(int playerId, List<DiscountAppliedTransportModel> discounts, IEnumerable<CouponAvailabilityTransportModel> coupons)
            {
                PlayerId = playerId;
                // The first discount naming this player, or null when the player has none.
                AppliedDiscount = discounts.FirstOrDefault(x => x.AppliedPlayerIds.Contains(playerId));

                SetFilteredCoupons(coupons);
            }

            public PlayerDiscountSlot(DiscountAppliedTransportModel discount, IEnumerable<CouponAvailabilityTransportModel> coupons)
            {
                AppliedDiscount = discount;
                SetFilteredCoupons(coupons);
            }

            public PlayerDiscountSlot(IEnumerable<CouponAvailabilityTransportModel> coupons)
            {
                SetFilteredCoupons(coupons);
            }

            public int? PlayerId { get; set; }
            private DiscountAppliedTransportModel AppliedDiscount { get; set; }
            /// <summary>
            /// Zero when the unit has no discount, so any coupon with a positive item discount
            /// qualifies.
            /// </summary>
            public decimal DiscountAmount => AppliedDiscount?.ItemDiscount ?? decimal.Zero;

            public List<CouponAvailabilityTransportModel> CouponAvailability { get; private set; }
            public CouponAvailabilityTransportModel AppliedCoupon { get; private set; }

            /// <summary>
            /// Keeps coupons worth more than the current discount; player-restricted coupons stay
            /// only on slots whose player is listed, never on unnamed slots. Constructors call it
            /// after setting PlayerId and AppliedDiscount, which it reads.
            /// </summary>
            private void SetFilteredCoupons(IEnumerable<CouponAvailabilityTransportModel> coupons)
            {
                CouponAvailability = PlayerId.HasValue 
                            ? coupons.Where(x => x.ItemDiscount > DiscountAmount && (!x.IsRestrictedToPlayers || x.AvailablePlayers.Contains((int)PlayerId))).ToList() 
                            : coupons.Where(x => x.ItemDiscount > DiscountAmount && !x.IsRestrictedToPlayers).ToList(); ;
            }

            /// <summary>
            /// The coupon replaces the unit's discount: options are cleared so the loop skips this
            /// slot, the coupon's count rises, and the unit is taken off the discount's quantity
            /// and player list so the charge model does not apply both.
            /// </summary>
            public void ApplyCoupon(CouponAvailabilityTransportModel coupon)
            {
                CouponAvailability.Clear();
                AppliedCoupon = coupon;
                if (PlayerId.HasValue)
                    AppliedCoupon.PlayerIdsAssigned.Add(PlayerId.Value);
                AppliedCoupon.AmountAssigned++;


                if (AppliedDiscount == null)
                    return;

                if (PlayerId.HasValue)
                    AppliedDiscount.AppliedPlayerIds.Remove(PlayerId.Value);
                AppliedDiscount.Quantity--;
                AppliedDiscount = null;
            }

            
        }

    }
}
