/*
 * Repeat modes are None (0) or Weekly (1); no other intervals exist.
 */
namespace TalroDor.Web.Data.Enums
{
    public enum FacilitySessionRepeatMode
    {
        None = 0,
        Weekly = 1,
    }
}
