/*
 * The Display names are literal symbols with no ResourceType, so they show exactly as written.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    public enum CouponType
    {
        [Display(Name = "%", Order = 0)]
        Percentage = 0,

        [Display(Name = "$", Order = 1)]
        Fixed = 1,
    }
}
