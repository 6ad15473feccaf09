/*
 * Exposes the holiday date a helper computes; BaseHolidayHelper supplies a midnight-truncated
 * date.
 */
using System;

namespace TalroDor.Web.Data.Models.Achievements
{
    public interface IHolidayDayHelper
    {
        DateTime HolidayDateTime { get; }
    }
}
