/*
 * Holds a management calendar address as a const string.
 */
namespace TalroDor.Common.Helpers
{
    public static class BarracksUrl
    {
        public const string ManagementCalendarUrl = "http://barracks.example/Management/Management/Calendar";
    }
}
