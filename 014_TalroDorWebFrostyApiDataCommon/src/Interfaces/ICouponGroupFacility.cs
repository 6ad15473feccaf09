/*
 * Joins a coupon group to a facility; both ids are nullable.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface ICouponGroupFacility
    {
        Guid? CouponGroupId { get; set; }
        Guid? FacilityId { get; set; }
        Guid Id { get; set; }
    }
}
