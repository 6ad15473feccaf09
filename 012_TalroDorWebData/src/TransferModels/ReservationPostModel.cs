/*
 * Takes a posted reservation form, clears validation errors for payment fields that the chosen
 * payment method does not use, and converts the form into a ReservationTransportModel and a
 * CostDetailsModel. ToLegacyModels first builds a CostDetailsModelV2 from the session fields.
 * Through the passed services, that model returns the charge details, the facility session day and
 * the inventory item. The method then refuses to re-process an already paid session for more than
 * one ticket. It fills seat slots 1 to Quantity with the assigned players and expands every
 * applied coupon into one entry per slot. ToLegacyModels can rewrite this instance's
 * PaymentMethod, so the object is not left unchanged after the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Web.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Common.Exceptions;
using System.Web.Mvc;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.Services;

namespace TalroDor.Web.Data.TransferModels
{
    public class ReservationPostModel
    {
        public string CaptchaToken { get; set; }

        #region Session Information

        public Guid? PlayerAlternateId { get; set; }

        public Guid FacilitySessionId { get; set; }

        public DateTime SessionDate { get; set; }

        public int Quantity { get; set; }

        public string GroupName { get; set; }

        public DifficultyFlag DifficultyFlag { get; set; }

        public bool? IsNewMember { get; set; }

        public decimal? CostOverride { get; set; }

        public bool CostOverrideAddTax { get; set; }

        public string CostOverrideManagerCode { get; set; }

        public Guid? CostOverrideDiscountId { get; set; }

        public IEnumerable<string> AppliedCouponCodes { get; set; }

        public IEnumerable<string> AppliedGiftCards { get; set; }

        public IEnumerable<int> AssignedPlayerIds { get; set; }

        #endregion

        #region Payment Information

        public PaymentMethod PaymentMethod { get; set; }

        public CreditCardManualTransportModel CreditCardManual { get; set; }

        public string CreditCardSwipe { get; set; }

        public Guid? CreditCardSavedId { get; set; }

        public bool SaveCreditCardInformation { get; set; }

        public bool? SaveMembershipCreditCardInformation { get; set; }

        public string ReservationCode { get; set; }

        #endregion

        #region Misc

        public string CustomerEmailAddress { get; set; }

        public string CustomerPhoneNumber { get; set; }

        public string Notes { get; set; }

        public bool IsKioskNoSwipe { get; set; }

        #endregion

        /// <summary>
        /// Nonce is usually guaranteed. In the case that it isn't there, remove validation otherwise it will throw off the binder and throw a null exception. If this were the case
        /// then one of the required needed fields would be null and throw an error
        /// </summary>
        public void RemoveUnecessaryErrors(ModelStateDictionary modelState)
        {
            // Manual card fields are not needed when the method is not Manual, when a card nonce
            // already arrived, or when a saved card was picked. For example, Manual with a
            // non-empty nonce drops all six field errors, so the missing card number no longer
            // makes ModelState invalid. This only helps if it runs before ModelState.IsValid is
            // read.
            if (PaymentMethod != PaymentMethod.Manual || !string.IsNullOrEmpty(CreditCardManual?.CreditCardNonce) || CreditCardSavedId.HasValue)
            {
                modelState.Remove("CreditCardManual.CreditCardNumber");
                modelState.Remove("CreditCardManual.ExpirationMonth");
                modelState.Remove("CreditCardManual.ExpirationYear");
                modelState.Remove("CreditCardManual.CVV2");
                modelState.Remove("CreditCardManual.CardHoldersName");
                modelState.Remove("CreditCardManual.EmailAddress");
            }

            // Swipe data is only required for the Swipe method.
            if (PaymentMethod != PaymentMethod.Swipe)
            {
                modelState.Remove("CreditCardSwipe");
            }

            // ReservationCode is only validated when paying by gift card.
            if (PaymentMethod != PaymentMethod.GiftCard)
            {
                modelState.Remove("ReservationCode");
            }
        }

        /// <summary>
        /// A null player means no player was found, and this flag decides the paid-session check
        /// and whether a user name is set. The isKiosk flag controls whether PlayerAlternateId is
        /// carried into the reservation.
        /// </summary>
        public (ReservationTransportModel, CostDetailsModel) ToLegacyModels(
            int ownerId, Player player, bool isEmployeeOrHigher, bool isManagement, bool isKiosk, IMembershipService membershipService, IFacilityService facilityService, ICouponService couponService, ITransactionService transactionService)
        {
            var playerFound = player != null;
            // Null incoming collections become empty lists, so the later Count, indexing and
            // ToList calls never see null.
            var costDetailsModelV2 = new CostDetailsModelV2
            {
                IsNewMember = IsNewMember ?? false,
                PlayerAlternateId = PlayerAlternateId,
                FacilitySessionId = FacilitySessionId,
                SessionDate = SessionDate,
                Quantity = Quantity,
                AssignedPlayerIds = AssignedPlayerIds?.ToList() ?? new List<int>(),
                CouponCodes = AppliedCouponCodes?.ToList() ?? new List<string>(),
                GiftCards = AppliedGiftCards?.ToList() ?? new List<string>()
            };

            // The charge details give the applied coupons, the session day gives facility and
            // feature flags, and the inventory item is passed to CostDetailsModel at the end.
            var (chargeDetails, facilitySessionDay, inventoryItem) = costDetailsModelV2.ToChargeDetailsWithData(ownerId, playerFound, isEmployeeOrHigher, membershipService, facilityService, couponService, transactionService);

            // When a known player re-processes a session the day marks as fully paid, only a
            // single ticket is accepted; anything else stops the whole conversion with an
            // exception.
            if (playerFound && facilitySessionDay.IsUserFullPaid && Quantity != 1)
            {
                throw new PaymentProcessingException("Quantity can only be 1 while re-processing an already paid session");
            }

            var hasGiftCard = AppliedGiftCards?.Any() ?? false;

            // Writes back to this object's own property, so the reservation below and any later
            // reader see the combined method whenever gift cards are present.
            if (PaymentMethod == PaymentMethod.ServiceCouponOrOtherFees && hasGiftCard)
            {
                PaymentMethod = PaymentMethod.ServiceCouponOrOtherFeesAndGiftCard;
            }

            // PlayerAlternateId is kept only for kiosk requests. A null CreditCardManual is
            // replaced by an empty model, so consumers never receive null there.
            var reservation = new ReservationTransportModel
            {
                PlayerAlternateId = isKiosk ? PlayerAlternateId : null,
                FacilityId = facilitySessionDay.FacilityId,
                UserId = ownerId,
                IsManagement = isManagement,
                IsKiosk = isKiosk,
                SessionDate = SessionDate,
                Quantity = Quantity,
                FacilitySessionId = FacilitySessionId,
                GroupName = GroupName,
                DifficultyFlag = DifficultyFlag,
                IsNewMember = IsNewMember ?? false,
                CostOverride = CostOverride,
                CostOverrideAddTax = CostOverrideAddTax,
                CostOverrideManagerCode = CostOverrideManagerCode,
                CostOverrideDiscountId = CostOverrideDiscountId,
                PaymentMethod = PaymentMethod,
                CreditCardManual = CreditCardManual ?? new CreditCardManualTransportModel(),
                CreditCardSwipe = CreditCardSwipe,
                CreditCardSavedId = CreditCardSavedId,
                SaveCreditCardInformation = SaveCreditCardInformation,
                SaveMembershipCreditCardInformation = SaveMembershipCreditCardInformation ?? false,
                ReservationCode = ReservationCode,
                CustomerEmailAddress = CustomerEmailAddress,
                CustomerPhoneNumber = CustomerPhoneNumber,
                Notes = Notes,
                AppliedGiftCards = AppliedGiftCards ?? new List<string>(),

                // Store these in reservation so we can properly validate times.
                DifficultyEnabled = facilitySessionDay.DifficultyEnabled,
                GroupsEnabled = facilitySessionDay.IsGroupsAllowed
            };

            // Slots are numbered from 1. A Quantity of 0 gives an empty list, and a negative
            // Quantity makes Enumerable.Range throw ArgumentOutOfRangeException.
            var assignedPlayers = Enumerable.Range(1, Quantity).Select(x => new AssignedPlayerTransportModel { SlotId = x }).ToList();

            // Player ids are copied by position, and ids beyond Quantity are dropped. For example,
            // Quantity 3 with ids [7, 9] gives slot 1 = 7, slot 2 = 9, and slot 3 with no player.
            for (var i = 0; i < Math.Min(costDetailsModelV2.AssignedPlayerIds.Count, Quantity); i++)
            {
                assignedPlayers[i].PlayerId = costDetailsModelV2.AssignedPlayerIds[i];
            }

            reservation.AssignedPlayerIds = assignedPlayers;

            // Build actual coupons based off of assigned players and applied coupons.
            var builtCoupons = new List<AppliedCouponTransportModel>();
            // First pass: coupons that name players go to those players' slots. First throws if a
            // named player id is not in any slot.
            foreach (var coupon in chargeDetails.AppliedCoupons.Where(x => x.AppliedPlayerIds.Any()))
            {
                foreach (var playerId in coupon.AppliedPlayerIds)
                {
                    var assignedPlayer = assignedPlayers.First(x => x.PlayerId == playerId);

                    builtCoupons.Add(new AppliedCouponTransportModel
                    {
                        PlayerId = playerId,
                        RedeemCode = coupon.RedeemCode,
                        SlotId = assignedPlayer.SlotId,
                        Type = DiscountCodeType.Coupon
                    });
                }
            }

            // Second pass: a coupon's unnamed uses (Quantity minus named players) go to the
            // lowest-numbered slots not yet holding any coupon entry. For example, slots 1 = 7, 2
            // = 9 and 3 empty, with a coupon of Quantity 3 naming player 9, gives slot 2 in pass
            // one, then slots 1 and 3 here. First throws when no free slot is left.
            foreach (var coupon in chargeDetails.AppliedCoupons)
            {
                if (coupon.Quantity - coupon.AppliedPlayerIds.Count <= 0) continue;

                // The taken-slot list is rebuilt from all entries built so far, including other
                // coupons, so two coupons never share a slot in this pass.
                var currentlyAssignedSlots = builtCoupons.Select(x => x.SlotId).ToList();

                for (var i = 0; i < coupon.Quantity - coupon.AppliedPlayerIds.Count; i++)
                {
                    var unassignedPlayer = assignedPlayers.First(x => !currentlyAssignedSlots.Contains(x.SlotId));

                    builtCoupons.Add(new AppliedCouponTransportModel
                    {
                        PlayerId = unassignedPlayer.PlayerId,
                        RedeemCode = coupon.RedeemCode,
                        SlotId = unassignedPlayer.SlotId,
                        Type = DiscountCodeType.Coupon
                    });

                    currentlyAssignedSlots.Add(unassignedPlayer.SlotId);
                }
            }

            // Ordered by slot so entries follow seat order whatever pass created them.
            reservation.AppliedCouponCodes = builtCoupons.OrderBy(x => x.SlotId).ToList();

            if (playerFound)
            {
                // Requires player.User to be loaded.
                reservation.SetUserName(player.User.UserName);
            }

            // The player user id is null when no player was found, while ownerId is always passed.
            var costDetails = new CostDetailsModel(reservation, facilitySessionDay, player?.UserId, ownerId, inventoryItem);

            return (reservation, costDetails);
        }
    }
}
