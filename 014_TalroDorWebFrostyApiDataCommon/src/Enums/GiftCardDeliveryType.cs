/*
 * Lists three gift card delivery methods, numbered implicitly 0 to 2.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum GiftCardDeliveryType
    {
        Email,
        SnailMail,
        Print
    }
}
