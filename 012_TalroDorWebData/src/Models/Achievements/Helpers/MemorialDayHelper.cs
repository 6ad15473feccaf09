/*
 * Computes the last Monday of May from 1 May; e.g. 1 May on a Wednesday (3) adds 24 + 2 = 26,
 * giving Monday 27 May.
 */
using System;

namespace TalroDor.Web.Data.Models.Achievements.Helpers
{
    public class MemorialDayHelper : BaseHolidayHelper
    {
        public MemorialDayHelper(int year) : base(new DateTime(year, HolidayUtilities.May, 1))
        {
            AddDays(GetMemorialDayShift());
        }

        private int GetMemorialDayShift()
        {
            return 24 + (12 - (int) HolidayDateTime.DayOfWeek) % 7;
        }
    }
}
