/*
 * Classifies a date into a season by month and day alone, with boundaries on 1 March, 1 June, 1
 * September and 1 December. The boundaries are built once from the current UTC year, but only
 * their month and day decide membership, so the year of the tested date has no effect.
 */
using System;

namespace TalroDor.Web.Data.Models.Achievements.Helpers
{
    public static class SeasonHelper
    {
        static SeasonHelper()
        {
            WinterStartDateTime = new DateTime(DateTime.UtcNow.Year, 12, 1);
            SpringStartDateTime = new DateTime(DateTime.UtcNow.Year, 3,1);
            SummerStartDateTime = new DateTime(DateTime.UtcNow.Year, 6,1);
            FallStartDateTime = new DateTime(DateTime.UtcNow.Year, 9, 1);
        }

        private static DateTime SpringStartDateTime { get; set; }

        private static DateTime SummerStartDateTime { get; set; }

        private static DateTime FallStartDateTime { get; set; }

        private static DateTime WinterStartDateTime { get; set; }

        public static bool IsInSpring(DateTime dateTime)
        {
            return IsInTimeFrameIgnoreYear(SpringStartDateTime, SummerStartDateTime, dateTime);
        }

        public static bool IsInSummer(DateTime dateTime)
        {
            return IsInTimeFrameIgnoreYear(SummerStartDateTime, FallStartDateTime, dateTime);
        }

        public static bool IsInFall(DateTime dateTime)
        {
            return IsInTimeFrameIgnoreYear(FallStartDateTime, WinterStartDateTime, dateTime);
        }

        public static bool IsInWinter(DateTime dateTime)
        {
            return IsInTimeFrameIgnoreYear(WinterStartDateTime, SpringStartDateTime, dateTime);
        }

        /// <summary>
        /// Start is inclusive, end exclusive. When start lies later in the year than end, as for
        /// winter, the frame wraps past year end and either test suffices: 15 January is before 1
        /// March, so it is winter. Otherwise both must hold: 1 June fails spring's end test and
        /// falls in summer.
        /// </summary>
        public static bool IsInTimeFrameIgnoreYear(DateTime startDate, DateTime endDate, DateTime compareDate)
        {
            var isAfterStartDate = compareDate.Month > startDate.Month || (compareDate.Month == startDate.Month && compareDate.Day >= startDate.Day);
            var isBeforeEndDate = compareDate.Month < endDate.Month || (compareDate.Month == endDate.Month && compareDate.Day < endDate.Day);

            if (startDate.DayOfYear > endDate.DayOfYear)
            {
                return isAfterStartDate || isBeforeEndDate;
            }
            else
            {
                return isAfterStartDate && isBeforeEndDate;
            }
        }
    }
}
