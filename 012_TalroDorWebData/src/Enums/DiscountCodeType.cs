/*
 * A discount code is either a Coupon (0) or a GiftTicket (1).
 */
namespace TalroDor.Web.Data.Enums
{
    public enum DiscountCodeType
    {
        Coupon = 0,
        GiftTicket = 1
    }
}
