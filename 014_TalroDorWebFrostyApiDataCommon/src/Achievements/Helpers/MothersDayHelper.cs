/*
 * Finds the second Sunday of May: the first Sunday on or after May 1, plus one week.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

public class MothersDayHelper : BaseHolidayHelper
{
    private const int OneWeek = 7;

    public MothersDayHelper(int year) : base(new DateTime(year, HolidayUtilities.May, 1))
    {
        AdvanceToFollowingSunday();
        AddDays(OneWeek);
    }
}
