/*
 * Offers month constants, builders for fixed-date holidays, and Memorial Day, which it takes from
 * MemorialDayHelper.
 */
using System;

namespace TalroDor.Web.Data.Models.Achievements.Helpers
{
    public static class HolidayUtilities
    {
        public const int January = 1;

        public const int April = 4;

        public const int May = 5;

        public const int June = 6;

        public const int July = 7;

        public const int October = 10;

        public const int December = 12;

        public static DateTime GetChristmasDateTime(int year)
        {
            return new DateTime(year, December, 25);
        }

        public static DateTime GetHalloweenDateTime(int year)
        {
            return new DateTime(year, October, 31);
        }

        public static DateTime GetIndependenceDateTime(int year)
        {
            return new DateTime(year, July, 4);
        }

        /// <summary>
        /// Only the helper's Day is reused, since its date already lies in May of the same year;
        /// e.g. a year whose 1 May is a Wednesday gives day 27.
        /// </summary>
        public static DateTime GetMemorialDay(int year)
        {
            var memorialDayHelper = new MemorialDayHelper(year);

            return new DateTime(year, May, memorialDayHelper.Day);
        }
    }
}
