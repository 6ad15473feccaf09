/*
 * Base for holiday calculators. A subclass seeds the date with a day in the holiday's month, and
 * its constructor then calls the protected shifting steps to move that date onto the holiday.
 * Callers read the result through HolidayDateTime or its Day, Month and Year. The date is the only
 * state, and each step changes it in place, so the order of calls in the constructor decides the
 * result.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

public abstract class BaseHolidayHelper : IHolidayDayHelper
{
    protected BaseHolidayHelper(DateTime dateTime)
    {
        // Dropping the time part keeps every shifted date at midnight.
        HolidayDateTime = dateTime.Date;
    }

    public int Day => HolidayDateTime.Day;

    public int Month => HolidayDateTime.Month;

    public int Year => HolidayDateTime.Year;

    private DayOfWeek HolidayDayOfWeek => HolidayDateTime.DayOfWeek;

    public DateTime HolidayDateTime { get; private set; }

    protected void AddDays(int value)
    {
        HolidayDateTime = HolidayDateTime.AddDays(value);
    }

    /// <summary>
    /// Moves forward to the next Sunday, adding six days for a Monday down to one for a Saturday. A
    /// date already on Sunday matches no case and stays put.
    /// </summary>
    protected void AdvanceToFollowingSunday()
    {
        switch (HolidayDayOfWeek)
        {
            case DayOfWeek.Monday:
                AddDays(6);
                break;
            case DayOfWeek.Tuesday:
                AddDays(5);
                break;
            case DayOfWeek.Wednesday:
                AddDays(4);
                break;
            case DayOfWeek.Thursday:
                AddDays(3);
                break;
            case DayOfWeek.Friday:
                AddDays(2);
                break;
            case DayOfWeek.Saturday:
                AddDays(1);
                break;
        }
    }

    /// <summary>
    /// Monday and Tuesday step back to the previous Sunday, Wednesday to Saturday step forward to
    /// the next one, and Sunday is left unchanged.
    /// </summary>
    protected void MoveToNearestSunday()
    {
        switch (HolidayDayOfWeek)
        {
            case DayOfWeek.Monday:
            case DayOfWeek.Tuesday:
                RegressToPreviousSunday();
                break;
            case DayOfWeek.Wednesday:
            case DayOfWeek.Thursday:
            case DayOfWeek.Friday:
            case DayOfWeek.Saturday:
                AdvanceToFollowingSunday();
                break;
        }
    }

    /// <summary>
    /// Moves back to the most recent Sunday, by one day for a Monday up to six for a Saturday. A
    /// Sunday is left as it is.
    /// </summary>
    protected void RegressToPreviousSunday()
    {
        switch (HolidayDayOfWeek)
        {
            case DayOfWeek.Monday:
                AddDays(-1);

                break;
            case DayOfWeek.Tuesday:
                AddDays(-2);
                break;
            case DayOfWeek.Wednesday:
                AddDays(-3);
                break;
            case DayOfWeek.Thursday:
                AddDays(-4);
                break;
            case DayOfWeek.Friday:
                AddDays(-5);
                break;
            case DayOfWeek.Saturday:
                AddDays(-6);
                break;
        }
    }
}
