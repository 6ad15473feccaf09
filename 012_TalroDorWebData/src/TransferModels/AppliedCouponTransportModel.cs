/*
 * Carries a redeem code applied for a player in a slot, tagged with a DiscountCodeType.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class AppliedCouponTransportModel
    {
        public int PlayerId { get; set; }
        public string RedeemCode { get; set; }
        public int SlotId { get; set; }
        public DiscountCodeType Type { get; set; }
    }
}
