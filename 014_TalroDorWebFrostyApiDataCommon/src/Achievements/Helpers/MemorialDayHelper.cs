/*
 * Lands on the last Monday of May by adding to May 1 an offset from 24 to 30 set by its weekday.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

public class MemorialDayHelper : BaseHolidayHelper
{
    public MemorialDayHelper(int year) : base(new DateTime(year, HolidayUtilities.May, 1))
    {
        AddDays(GetMemorialDayShift());
    }

    private int GetMemorialDayShift()
    {
        var d = 24 + (12 - (int)HolidayDateTime.DayOfWeek) % 7;
        return d;
    }
}
