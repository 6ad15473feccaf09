/*
 * Carries what a redeem code check needs: the code, the session, reservation, player and slot it
 * targets, the user applying it, the number of times it has been applied, the item price and the
 * discount code type.
 */
using System;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class VerifyCouponViewModel
    {
        public string RedeemCode { get; set; }
        public Guid? FacilitySessionId { get; set; }
        public Guid? FacilitySessionReservationId { get; set; }
        public DateTime FacilitySessionDateTime { get; set; }
        public int? PlayerId { get; set; }
        public int AppliedByUserId { get; set; }
        public int NumberOfTimesApplied { get; set; }
        public decimal ItemPrice { get; set; }
        public int SlotId { get; set; }
        public DiscountCodeType Type { get; set; }
    }
}
