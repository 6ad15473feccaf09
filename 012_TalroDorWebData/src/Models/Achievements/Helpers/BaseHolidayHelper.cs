/*
 * Holds a holiday date truncated to midnight and gives derived classes steps that shift it by days
 * or to a Sunday. A subclass passes a starting date to the constructor and then calls these
 * protected steps in its own constructor; each step reads the current HolidayDateTime, so the
 * order of calls decides the result. Day, Month and Year report whatever date the steps leave
 * behind.
 */
using System;

namespace TalroDor.Web.Data.Models.Achievements.Helpers
{
    public abstract class BaseHolidayHelper : IHolidayDayHelper
    {
        protected BaseHolidayHelper(DateTime dateTime)
        {
            // Date drops the time of day, so later shifts and comparisons work on whole days.
            HolidayDateTime = dateTime.Date;
        }

        public int Day { get { return HolidayDateTime.Day; } }

        public int Month { get { return HolidayDateTime.Month; } }

        public int Year { get { return HolidayDateTime.Year; } }

        private DayOfWeek HolidayDayOfWeek { get { return HolidayDateTime.DayOfWeek; } }

        public DateTime HolidayDateTime
        {
            get; 
            private set;
        }

        protected void AddDays(int value)
        {
            HolidayDateTime = HolidayDateTime.AddDays(value);
        }

        /// <summary>
        /// Moves forward 1 to 6 days to the next Sunday; Sunday has no case, so a Sunday stays put.
        /// E.g. a Wednesday the 1st moves 4 days to Sunday the 5th.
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
        /// Monday and Tuesday go back 1 or 2 days; Wednesday through Saturday go forward 4 down to
        /// 1 days, so Wednesday moves forward 4 rather than back 3. Sunday stays.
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
        /// Moves back 1 to 6 days to the previous Sunday; a Sunday is left unchanged.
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
}
