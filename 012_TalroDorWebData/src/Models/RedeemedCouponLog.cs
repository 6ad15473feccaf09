/*
 * Records one coupon redemption: which coupon, when, and optionally which user. Each navigation
 * property is paired with its foreign-key property.
 */
using System;
using TalroDor.Web.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class RedeemedCouponLog
    {
        /// <summary>
        /// The Guid key is assigned at construction, so a new log has its identity before it is
        /// stored.
        /// </summary>
        public RedeemedCouponLog()
        {
            Id = Guid.NewGuid();
        }

        public virtual Coupon Coupon
        {
            get;
            set;
        }

        [ForeignKey("Coupon")]
        public Guid CouponId
        {
            get;
            set;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id
        {
            get;
            set;
        }

        public DateTime RedeemedDateTime
        {
            get;
            set;
        }

        public virtual User User
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a redemption can be logged with no user attached, while CouponId is always
        /// required.
        /// </summary>
        [ForeignKey("User")]
        public int? UserId
        {
            get;
            set;
        }
    }
}
