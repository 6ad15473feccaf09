/*
 * Computes the third Sunday of June: from 1 June it advances to the first Sunday on or after it,
 * then adds two weeks.
 */
using System;

namespace TalroDor.Web.Data.Models.Achievements.Helpers
{
    public class FathersDayHelper : BaseHolidayHelper
    {
        private const int TwoWeeks = 14;

        public FathersDayHelper(int year)
            : base(new DateTime(year, HolidayUtilities.June, 1))
        {
            AdvanceToFollowingSunday();
            AddDays(TwoWeeks);
        }
    }
}
