/*
 * Two kinds of discount code: Coupon is 0, GiftTicket is 1.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum DiscountCodeType
    {
        Coupon,
        GiftTicket
    }
}
