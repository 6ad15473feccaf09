/*
 * One redeemable coupon code inside a CouponGroup. AmountUsed, the remaining amount and the latest
 * redemption time are computed from the loaded OrderItemCoupons and are not stored.
 * LastRedeemDateTime is a separate stored value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class Coupon
    {
        public const int StandardLength = 6;
        public const int AutomaticEmailLength = 8;

        public Coupon()
        {
            Id = Guid.NewGuid();
        }

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "AmountIssued")]
        public int AmountIssued { get; set; }

        /// <summary>
        /// Each linked OrderItemCoupon counts as one use. A null collection counts as zero.
        /// </summary>
        public int AmountUsed => OrderItemCoupons?.Count ?? 0;
        public virtual CouponGroup CouponGroup { get; set; }

        [ForeignKey("CouponGroup")]
        public Guid CouponGroupId { get; set; }

        /// <summary>
        /// The result is not clamped: 5 issued and 2 used gives 3, but 2 issued and 3 used gives
        /// -1.
        /// </summary>
        public int CurrentAmountRemaining => AmountIssued - AmountUsed;

        public DateTime? CurrentLastRedeemDateTime
        {
            get
            {
                // Null when there are no redemptions. Otherwise it is the latest Order.DateTime
                // among the redemptions. An item with no OrderItem or Order gives null, and Max
                // skips it.
                return OrderItemCoupons != null && OrderItemCoupons.Any()
                    ? OrderItemCoupons?.Max(x => x.OrderItem?.Order?.DateTime)
                    : null;
            }
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }
        public DateTime? LastRedeemDateTime { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "CouponCode")]
        public string RedeemCode { get; set; }
        public virtual ICollection<OrderItemCoupon> OrderItemCoupons { get; set; }
    }
}
