/*
 * Turns a holiday date into a window of whole dates, inclusive at both ends, that spans the
 * holiday and the date the base helper holds after MoveToNearestSunday. IsOnWeekend drops the time
 * of day from its argument before checking it against that window.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers
{
    /// <summary>
    /// Helps translating day selections for things such as thanksgiving, or national weekends to a start date and an end date.
    /// </summary>
    public class WeekendHolidayHelper : BaseHolidayHelper, IWeekendHolidayHelper
    {
        public DateTime StartingDateTime { get; private set; }
        public DateTime EndingDateTime { get; private set; }

        public WeekendHolidayHelper(DateTime holidayUtcDateTime) : base(holidayUtcDateTime)
        {
            MoveToNearestSunday();

            holidayUtcDateTime = holidayUtcDateTime.Date;

            // The two branches cover every case, so both bounds are always set. An earlier holiday
            // runs the window to two days past HolidayDateTime; otherwise the window starts one
            // day before it.
            if (holidayUtcDateTime < HolidayDateTime)
            {
                StartingDateTime = holidayUtcDateTime;
                EndingDateTime = HolidayDateTime.AddDays(2);
            }
            else if (holidayUtcDateTime >= HolidayDateTime)
            {
                StartingDateTime = HolidayDateTime.AddDays(-1);
                EndingDateTime = holidayUtcDateTime;
            }
        }

        public bool IsOnWeekend(DateTime dateTime)
        {
            dateTime = dateTime.Date;
            return dateTime >= StartingDateTime && dateTime <= EndingDateTime;
        }
    }
}
