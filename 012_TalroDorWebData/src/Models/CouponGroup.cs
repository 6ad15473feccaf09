/*
 * Defines a batch of coupons that share one discount rule: a CouponType, a Value, a start and end
 * time, and redemption restrictions. The batch is owned by a company and a user and can be tied to
 * an automatic email. The facilities it applies to are linked through CouponGroupFacility rows.
 * GetRawDiscount turns the rule into an amount for a line item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class CouponGroup
    {
        /// <summary>
        /// A new group is valid from now (UTC) until midnight UTC one month after today, and is a
        /// Marketing group. Its child collections start empty so coupons and facilities can be
        /// added before saving.
        /// </summary>
        public CouponGroup()
        {
            Id = Guid.NewGuid();
            CreatedDateTime = DateTime.UtcNow;
            StartDateTime = DateTime.UtcNow;
            EndDateTime = DateTime.UtcNow.Date.AddMonths(1);
            CouponGroupType = CouponGroupType.Marketing;
            FacilityCouponRuns = new Collection<CouponGroupFacility>();
            Coupons = new Collection<Coupon>();
        }

        [ForeignKey("Company")]
        public Guid CompanyId { get; set; }
        public virtual Company Company { get; set; }

        [ForeignKey("AutomaticEmail")]
        public Guid? AutomaticEmailId { get; set; }
        public virtual AutomaticEmail AutomaticEmail { get; set; }

        public CouponGroupType CouponGroupType { get; set; }
        public virtual ICollection<Coupon> Coupons { get; set; }
        public CouponType CouponType { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public virtual ICollection<CouponGroupFacility> FacilityCouponRuns { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        /// <summary>
        /// Not stored in the database; only a transient flag on this object.
        /// </summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public bool IsRestrictedToNewRedemption { get; set; }
        public bool IsRestrictedToUniqueRedemption { get; set; }

        [RequiredLocalized]
        public string Name { get; set; }
        public virtual User Owner { get; set; }

        [ForeignKey("Owner")]
        public int OwnerId { get; set; }

        public DateTime StartDateTime { get; set; }
        public double Value { get; set; }

        /// <summary>
        /// Percentage example: Value 10, price 25.00 and quantity 3 give 10*25*3/100 = 7.50. Fixed
        /// example: Value 2 and quantity 3 give 6, whatever the price. The result is not limited to
        /// the line total, and any other CouponType throws ArgumentOutOfRangeException.
        /// </summary>
        public decimal GetRawDiscount(decimal itemPrice,int quantity)
        {
            switch (CouponType)
            {
                case CouponType.Percentage:
                    return (decimal)Value * itemPrice * quantity / 100;
                case CouponType.Fixed:
                    return (decimal)Value * quantity;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
