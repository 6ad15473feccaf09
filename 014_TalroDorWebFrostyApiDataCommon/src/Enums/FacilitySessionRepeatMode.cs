/*
 * Repeat modes for a facility session: None is 0, Weekly is 1.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum FacilitySessionRepeatMode
    {
        None = 0,
        Weekly
    }
}
