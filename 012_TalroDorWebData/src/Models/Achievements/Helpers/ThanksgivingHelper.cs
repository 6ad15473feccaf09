/*
 * Computes the fourth Thursday of November from 1 November; e.g. 1 November on a Friday (5) adds
 * 21 + 6 = 27, giving Thursday 28 November.
 */
using System;

namespace TalroDor.Web.Data.Models.Achievements.Helpers
{
    public class ThanksGivingHelper : BaseHolidayHelper
    {
        public ThanksGivingHelper(int year)
            : base(new DateTime(year, 11, 1))
        {
            AddDays(GetThanksgivingShift());
        }

        private int GetThanksgivingShift()
        {
            return 21 + (11 - (int)HolidayDateTime.DayOfWeek) % 7;
        }
    }
}
