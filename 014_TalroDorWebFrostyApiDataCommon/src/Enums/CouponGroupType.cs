/*
 * Groups that a coupon can belong to, with implicit values 0 to 7.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum CouponGroupType
    {
        Marketing,
        WeMissYou,
        Birthday,
        SessionSummary,
        Survey,
        DraveZoSessionSummary,
        DailyUsage,
        DailyReservations,
    }
}
