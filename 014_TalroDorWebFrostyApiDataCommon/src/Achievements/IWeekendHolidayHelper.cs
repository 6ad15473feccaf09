/*
 * Checks whether a given date falls within a holiday weekend.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public interface IWeekendHolidayHelper
    {
        bool IsOnWeekend(DateTime dateTime);
    }
}
