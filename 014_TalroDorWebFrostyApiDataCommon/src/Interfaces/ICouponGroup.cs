/*
 * Defines a batch of coupons for a company: group and coupon types, value, start and end times,
 * redemption restrictions, and an optional AutomaticEmailId link.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface ICouponGroup
    {
        Guid CompanyId { get; set; }
        Guid? AutomaticEmailId { get; set; }
        CouponGroupType CouponGroupType { get; set; }
        CouponType CouponType { get; set; }
        DateTime CreatedDateTime { get; set; }
        DateTime EndDateTime { get; set; }
        Guid Id { get; set; }
        bool IsNew { get; set; }
        bool IsRestrictedToNewRedemption { get; set; }
        bool IsRestrictedToUniqueRedemption { get; set; }
        string Name { get; set; }
        int OwnerId { get; set; }
        DateTime StartDateTime { get; set; }
        double Value { get; set; }

        /// <summary>
        /// Quantity here is an int, unlike IDiscount.GetRawDiscount, which takes a decimal
        /// quantity.
        /// </summary>
        decimal GetRawDiscount(decimal itemPrice, int quantity);
    }
}
