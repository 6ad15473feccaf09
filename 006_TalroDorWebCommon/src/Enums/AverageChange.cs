/*
 * Direction of a change in an average, with fixed values 0 to 2.
 */
namespace TalroDor.Web.Common.Enums
{
    public enum AverageChange
    {
        Decrease = 0,
        Neutral = 1,
        Increase = 2
    }
}
