/*
 * One redeemable coupon code in a coupon group. AmountIssued is settable, while AmountUsed,
 * CurrentAmountRemaining and CurrentLastRedeemDateTime are read-only.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface ICoupon
    {
        int AmountIssued { get; set; }
        int AmountUsed { get; }
        Guid CouponGroupId { get; set; }
        int CurrentAmountRemaining { get; }
        DateTime? CurrentLastRedeemDateTime { get; }
        Guid Id { get; set; }
        DateTime? LastRedeemDateTime { get; set; }
        string RedeemCode { get; set; }
    }
}
