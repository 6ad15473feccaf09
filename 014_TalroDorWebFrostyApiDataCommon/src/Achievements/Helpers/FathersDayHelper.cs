/*
 * Finds the third Sunday of June: the first Sunday on or after June 1, plus two weeks.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

public class FathersDayHelper : BaseHolidayHelper
{
    private const int TwoWeeks = 14;

    public FathersDayHelper(int year) : base(new DateTime(year, HolidayUtilities.June, 1))
    {
        AdvanceToFollowingSunday();
        AddDays(TwoWeeks);
    }
}
