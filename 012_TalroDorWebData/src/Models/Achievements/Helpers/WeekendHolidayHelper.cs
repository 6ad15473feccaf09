/*
 * Builds a whole-day window around a holiday: the date is moved to a Sunday by
 * MoveToNearestSunday, a start and end are set from it, and IsOnWeekend tests dates inclusively
 * against them.
 */
using System;

namespace TalroDor.Web.Data.Models.Achievements.Helpers
{
    public class WeekendHolidayHelper : BaseHolidayHelper, IWeekendHolidayHelper
    {
        public WeekendHolidayHelper(DateTime holidayUtcDateTime)
            : base(holidayUtcDateTime)
        {
            MoveToNearestSunday();

            holidayUtcDateTime = holidayUtcDateTime.Date;

            // A Wednesday to Saturday holiday precedes its Sunday; e.g. Friday gives Friday
            // through Tuesday.
            if (holidayUtcDateTime < HolidayDateTime)
            {
                StartingDateTime = holidayUtcDateTime;
                EndingDateTime = HolidayDateTime.AddDays(2);
            }
            else if (holidayUtcDateTime >= HolidayDateTime)
            {
                // Sunday, Monday or Tuesday: runs from the Saturday before to the holiday itself.
                StartingDateTime = HolidayDateTime.AddDays(-1);
                EndingDateTime = holidayUtcDateTime;
            }
        }

        public DateTime StartingDateTime { get; private set; }

        public DateTime EndingDateTime { get; private set; }

        public bool IsOnWeekend(DateTime dateTime)
        {
            dateTime =  dateTime.Date;

            return dateTime >= StartingDateTime && dateTime <= EndingDateTime;
        }
    }
}
