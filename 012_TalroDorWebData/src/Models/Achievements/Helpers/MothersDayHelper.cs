/*
 * Computes the second Sunday of May: advances from 1 May to the first Sunday on or after it, then
 * adds one week.
 */
using System;

namespace TalroDor.Web.Data.Models.Achievements.Helpers
{
    public class MothersDayHelper : BaseHolidayHelper
    {
        private const int OneWeek = 7;

        public MothersDayHelper(int year)
            : base(new DateTime(year, HolidayUtilities.May, 1))
        {
            AdvanceToFollowingSunday();
            AddDays(OneWeek);
        }
    }
}
