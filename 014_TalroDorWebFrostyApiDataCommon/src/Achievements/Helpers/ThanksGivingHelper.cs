/*
 * Sets the holiday to 1 November of the given year, then calls AddDays with a shift that lands on
 * the fourth Thursday.
 */
using System;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers
{
    public class ThanksGivingHelper : BaseHolidayHelper
    {
        public ThanksGivingHelper(int year) : base(new DateTime(year, 11, 1))
        {
            AddDays(GetThanksgivingShift());
        }

        private int GetThanksgivingShift()
        {
            var dateDay = ((int)HolidayDateTime.DayOfWeek + 7) % 7;
            // If 1 November is a Sunday (0), the shift is 21 + 4 = 25, which gives 26 November.
            var shift = 21 + (11 - dateDay) % 7;
            return shift;
        }
    }
}
