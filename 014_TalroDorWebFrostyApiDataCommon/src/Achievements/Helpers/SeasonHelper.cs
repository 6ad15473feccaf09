/*
 * Tells which season a date falls in by comparing only month and day against four settable start
 * dates, each built from the current UTC year when the class is first used. Each season runs from
 * its own start, inclusive, to the next season's start, exclusive, through one shared range check,
 * so a date's year never matters.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers
{
    public static class SeasonHelper
    {
        public static DateTime SpringStartDateTime { get; set; } = new DateTime(DateTime.UtcNow.Year, 3, 1);
        public static DateTime SummerStartDateTime { get; set; } = new DateTime(DateTime.UtcNow.Year, 6, 1);
        public static DateTime FallStartDateTime { get; set; } = new DateTime(DateTime.UtcNow.Year, 9, 1);
        public static DateTime WinterStartDateTime { get; set; } = new DateTime(DateTime.UtcNow.Year, 12, 1);

        public static bool IsInSpring(DateTime dateTime) => IsInTimeFrameIgnoreYear(SpringStartDateTime, SummerStartDateTime, dateTime);
        public static bool IsInSummer(DateTime dateTime) => IsInTimeFrameIgnoreYear(SummerStartDateTime, FallStartDateTime, dateTime);
        public static bool IsInFall(DateTime dateTime) => IsInTimeFrameIgnoreYear(FallStartDateTime, WinterStartDateTime, dateTime);
        public static bool IsInWinter(DateTime dateTime) => IsInTimeFrameIgnoreYear(WinterStartDateTime, SpringStartDateTime, dateTime);
        public static bool IsInTimeFrameIgnoreYear(DateTime startDate, DateTime endDate, DateTime compareDate)
        {
            var isBiggerOrEqualToStart =
                compareDate.Month > startDate.Month
                || (compareDate.Month == startDate.Month && compareDate.Day >= startDate.Day);

            var isLowerToEnd =
                compareDate.Month < endDate.Month
                || (compareDate.Month == endDate.Month && compareDate.Day < endDate.Day);

            // Winter ends on 1 March but starts on 1 December, which is later in the year, so its
            // range wraps past New Year and either test alone is enough. For 15 January, the start
            // test fails (1 < 12) but the end test passes (1 < 3), so the result is true.
            if (startDate.DayOfYear > endDate.DayOfYear)
            {
                return isBiggerOrEqualToStart || isLowerToEnd;
            }
            else
            {
                return isBiggerOrEqualToStart && isLowerToEnd;
            }
        }
    }
}
