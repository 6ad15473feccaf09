/*
 * Holds the result of applying a coupon code. It has the validity and its message, the coupon's
 * display text, type, value, redemption value and id, and the code, player, slot and code kind.
 * PlayerId is nullable while SlotId is not. CodeWasFound and IsValid are separate flags.
 */
using System;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class ApplyCouponResultTransportModel
    {
        public string ValidationMessage { get; set; }
        public bool IsValid { get; set; }
        public string CouponDisplay { get; set; }
        public CouponType CouponType { get; set; }
        public decimal CouponValue { get; set; }

        /// <summary>decimal amount</summary>
        public decimal RedemptionValue { get; set; }
        public Guid CouponId { get; set; }

        public string Code { get; set; }
  
        public int? PlayerId { get; set; }
        public int SlotId { get; set; }
        public bool CodeWasFound { get; set; }
        public DiscountCodeType DiscountCodeType { get; set; }
    }
}
