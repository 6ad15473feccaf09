/*
 * Maps a System.DayOfWeek to the matching DayOfWeekFlag member, so a single day can be combined
 * with or tested against flag values.
 */
namespace PelbeNo.Common.Enums
{
    public static class DayOfWeekExtension
    {
        public static DayOfWeekFlag ToFlag(this System.DayOfWeek day)
        {
            switch (day)
            {
                case System.DayOfWeek.Sunday: return DayOfWeekFlag.Sunday;
                case System.DayOfWeek.Monday: return DayOfWeekFlag.Monday;
                case System.DayOfWeek.Tuesday: return DayOfWeekFlag.Tuesday;
                case System.DayOfWeek.Wednesday: return DayOfWeekFlag.Wednesday;
                case System.DayOfWeek.Thursday: return DayOfWeekFlag.Thursday;
                case System.DayOfWeek.Friday: return DayOfWeekFlag.Friday;
                case System.DayOfWeek.Saturday: return DayOfWeekFlag.Saturday;
                // Any value outside the seven defined days, such as a cast integer, maps to None.
                default: return DayOfWeekFlag.None;
            }
        }
    }
}
