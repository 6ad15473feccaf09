/*
 * Coupon kinds whose display names are the literal symbols "%" and "$".
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum CouponType
    {
        [Display(Name = "%", Order = 0)]
        Percentage,

        [Display(Name = "$", Order = 1)]
        Fixed
    }
}
