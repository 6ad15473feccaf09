/*
 * Coupon group categories numbered 0 to 7, with no display attributes.
 */
namespace TalroDor.Web.Data.Enums
{
    public enum CouponGroupType
    {
        Marketing = 0,
        WeMissYou = 1,
        Birthday = 2,
        SessionSummary = 3,
        Survey = 4,
        DraveZoSessionSummary = 5,
        DailyUsage = 6,
        DailyReservations = 7,
    }
}
