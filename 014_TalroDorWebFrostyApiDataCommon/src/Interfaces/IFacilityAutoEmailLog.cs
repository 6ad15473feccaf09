using System;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// Records when each coupon group type was last sent by automatic e-mail for a facility.
    /// </summary>
    public interface IFacilityAutoEmailLog
    {
        CouponGroupType CouponGroupType { get; set; }
        Guid FacilityId { get; set; }
        Guid Id { get; set; }
        DateTime LastSentDateTime { get; set; }
    }
}
