/*
 * Converts times between a time zone and UTC, with each conversion offered on both TimeZoneInfo
 * and DateTime. The plain pair goes through TimeZoneInfo and so applies daylight saving rules. The
 * IgnoreDst pair only shifts by BaseUtcOffset and sets Kind.
 */
using System;

namespace PelbeNo.Common.Extensions
{
    public static class TimeZoneInfoExtensions
    {
        #region ToUTC

        public static DateTime ConvertTimeToUtc(this TimeZoneInfo timeZoneInfo, DateTime dateTime)
        {
            return dateTime.ConvertTimeToUtc(timeZoneInfo);
        }

        public static DateTime ConvertTimeToUtc(this DateTime dateTime, TimeZoneInfo timeZoneInfo)
        {
            // TimeZoneInfo.ConvertTimeToUtc throws ArgumentException when dateTime.Kind does not
            // fit the zone, such as a Local time passed with another zone.
            return TimeZoneInfo.ConvertTimeToUtc(dateTime, timeZoneInfo);
        }

        public static DateTime ConvertTimeToUtcIgnoreDst(this TimeZoneInfo timeZoneInfo, DateTime dateTime)
        {
            return dateTime.ConvertTimeToUtcIgnoreDst(timeZoneInfo);
        }

        public static DateTime ConvertTimeToUtcIgnoreDst(this DateTime dateTime, TimeZoneInfo timeZoneInfo)
        {
            // With a base offset of +02:00, 12:00 becomes 10:00 UTC all year, even while the zone
            // is on summer time.
            return DateTime.SpecifyKind(dateTime.Add(-timeZoneInfo.BaseUtcOffset), DateTimeKind.Utc);
        }

        #endregion ToUTC

        #region FromUTC

        public static DateTime ConvertTimeFromUtc(this TimeZoneInfo timeZoneInfo, DateTime dateTime)
        {
            return dateTime.ConvertTimeFromUtc(timeZoneInfo);
        }

        public static DateTime ConvertTimeFromUtc(this DateTime dateTime, TimeZoneInfo timeZoneInfo)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(dateTime, timeZoneInfo);
        }

        public static DateTime ConvertTimeFromUtcIgnoreDst(this TimeZoneInfo timeZoneInfo, DateTime dateTime)
        {
            return dateTime.ConvertTimeFromUtcIgnoreDst(timeZoneInfo);
        }

        public static DateTime ConvertTimeFromUtcIgnoreDst(this DateTime dateTime, TimeZoneInfo timeZoneInfo)
        {
            // The reverse shift turns 10:00 UTC into 12:00 for +02:00. The result is marked Local
            // whatever zone was passed.
            return DateTime.SpecifyKind(dateTime.Add(timeZoneInfo.BaseUtcOffset), DateTimeKind.Local);
        }

        #endregion FromUTC
    }
}
