/*
 * Declares one test of whether a date lies in a holiday weekend window.
 */
using System;

namespace TalroDor.Web.Data.Models.Achievements
{
    public interface IWeekendHolidayHelper
    {
        bool IsOnWeekend(DateTime dateTime);
    }
}
