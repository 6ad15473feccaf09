/*
 * Month constants and date lookups for holiday checks. Fixed-day holidays are built directly for
 * the given year, Memorial Day is delegated to MemorialDayHelper, and two methods return
 * hard-coded lists of particular days.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

public static class HolidayUtilities
{
    public const int April = 4;

    public const int December = 12;

    public const int January = 1;

    public const int July = 7;

    public const int June = 6;

    public const int May = 5;

    public const int October = 10;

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

    public static DateTime GetMemorialDay(int year)
    {
        // Only the helper's Day is used. The month and year come from this method's own arguments,
        // and they agree with the helper because it also starts on the first of May of that year.
        var holidayHelper = new MemorialDayHelper(year);

        var holidayDateTime = new DateTime(year, May, holidayHelper.Day);

        return holidayDateTime;
    }

    public static DateTime GetStarWarsDay(int year)
    {
        return new DateTime(year, May, 4);
    }

    /// <summary>
    /// The list ignores any year argument, so callers can only match against these exact days.
    /// </summary>
    public static List<DateTime> GetStrangerWeekend()
    {
        //July 6 - 7 2019 -- June 30 - July 3 2022
        return new List<DateTime>
        {
            new(2019, July, 6),
            new(2019, July, 7),
            new(2022, June, 30),
            new(2022, July, 1),
            new(2022, July, 2),
            new(2022, July, 3)
        };
    }

    public static List<DateTime> GetTheForceIsStrongWeekend()
    {
        //Dec 20 - Dec 22 2019;
        return new List<DateTime> { new(2019, December, 20), new(2019, December, 21), new(2019, December, 22) };
    }
}
