/*
 * Date helpers: the start of a week, plus short and long text summaries of a TimeSpan that pick
 * their units by its size.
 */
using System;

namespace PelbeNo.Common.Extensions
{
    public static class TimeExtensions
    {
        /// <summary>
        /// Midnight of the last day on or before this date that falls on startOfWeek.
        /// </summary>
        public static DateTime StartOfWeek(this DateTime dateTime, DayOfWeek startOfWeek)
        {
            // Adding 7 keeps the remainder non-negative. A Sunday with a Monday start gives (7 +
            // (0 - 1)) % 7 = 6 days back.
            int days = (7 + (dateTime.DayOfWeek - startOfWeek)) % 7;
            return dateTime.Date.AddDays(-days);
        }

        public static string ToShortLetterFormat(this TimeSpan timeSpan)
        {
            const string format = "{0}{1} {2}{3}";
            // Shows the two largest units without zero padding: "1d 3h", "2h 5m", or under an hour
            // "5m 30s".
            if (timeSpan.Days > 0)
            {
                return string.Format(format, timeSpan.Days, "d", timeSpan.Hours, "h");
            }

            if (timeSpan.Hours > 0)
            {
                return string.Format(format, timeSpan.Hours, "h", timeSpan.Minutes, "m");
            }

            return string.Format(format, timeSpan.Minutes, "m", timeSpan.Seconds, "s");
        }

        public static string ToLongSummaryFormat(this TimeSpan timeSpan, string zeroTimeDisplay = "None")
        {
            const string format = "{0} {1}";
            if (timeSpan.Days > 0)
            {
                // Uses totals with two decimals, so one and a half days gives "1.50 days".
                return string.Format(format, $"{timeSpan.TotalDays:0.00}", "days");
            }

            // Any zero or negative span gives zeroTimeDisplay, since it fails every check above.
            return timeSpan.Hours > 0
                ? string.Format(format, $"{timeSpan.TotalHours:0.00}", "hours")
                : timeSpan.TotalMinutes <= 0
                    ? zeroTimeDisplay
                    : string.Format(format, $"{timeSpan.TotalMinutes:0.00}", "minutes");
        }
    }
}
