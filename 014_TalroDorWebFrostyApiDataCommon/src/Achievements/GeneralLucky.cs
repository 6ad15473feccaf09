/*
 * Awards a seasonal achievement for a reservation on a two-day window in March, set by the weekday
 * of March 17. The constructor fixes the advertised window for the current year. The completion
 * check recomputes the window from the reservation's own year. Both rely on the same day mapping.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralLucky : BaseHolidayReservationAchievement
    {
        private const int March = 3;

        public GeneralLucky(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tag ? AchievementType.GeneralTagLucky : AchievementType.GeneralLucky,
                AchievementCategoryType.Seasonal, DisplayResources.GeneralLuckyDescription,
                10, null, sessionMode)
        {
            // The window is built from the clock's year at construction time, so an instance made
            // in one year advertises that year's dates.
            DayOfWeek currentSaintPatricksDayOfWeek = GetCurrentSaintPatricksDayOfWeek(DateTime.Now.Year);

            ValidStartDate = new DateTime(DateTime.Now.Year, 3, GetValidStartDay(currentSaintPatricksDayOfWeek));
            ValidEndDate = new DateTime(DateTime.Now.Year, 3, GetValidEndDay(currentSaintPatricksDayOfWeek));
        }

        protected override bool CheckCompleteOn()
        {
            return IsDateTimeWithinSaintPatricksDayRange(ReservationDateTime);
        }

        private static DayOfWeek GetCurrentSaintPatricksDayOfWeek(int year)
        {
            var currentSaintPatricksDay = new DateTime(year, 3, 17);
            var currentSaintPatricksDayOfWeek = currentSaintPatricksDay.DayOfWeek;
            return currentSaintPatricksDayOfWeek;
        }

        private bool IsDateTimeWithinSaintPatricksDayRange(DateTime dateTime)
        {
            DayOfWeek dayOfWeek = GetCurrentSaintPatricksDayOfWeek(dateTime.Year);

            // Only those two exact days match, not a span between them, and any time of day on
            // either one counts.
            return IsMonthMarch(dateTime.Month) && (dateTime.Day == GetValidStartDay(dayOfWeek) || dateTime.Day == GetValidEndDay(dayOfWeek));
        }

        public static bool IsMonthMarch(int month)
        {
            return month == March;
        }

        /// <summary>
        /// Maps the weekday of March 17 to a nearby Saturday. If the 17th is a Wednesday, the start
        /// is the 20th; if a Monday, the 15th; if a Saturday, the 17th itself.
        /// </summary>
        public static int GetValidStartDay(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Wednesday:
                    return 20;
                case DayOfWeek.Thursday:
                    return 19;
                case DayOfWeek.Friday:
                    return 18;
                case DayOfWeek.Saturday:
                    return 17;
                case DayOfWeek.Sunday:
                    return 16;
                case DayOfWeek.Monday:
                    return 15;
                case DayOfWeek.Tuesday:
                    return 14;
                default:
                    // Any value outside the seven weekdays throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static int GetValidEndDay(DayOfWeek dayOfWeek)
        {
            // The end is the day after the start, the Sunday: a Thursday 17th gives 19 and 20.
            return GetValidStartDay(dayOfWeek) + 1;
        }
    }
}
