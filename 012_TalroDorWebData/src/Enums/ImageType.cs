/*
 * Image kinds: General is 0 and Profile is 1.
 */
namespace TalroDor.Web.Data.Enums
{
    public enum ImageType
    {
        General = 0,
        Profile = 1,
    }
}
