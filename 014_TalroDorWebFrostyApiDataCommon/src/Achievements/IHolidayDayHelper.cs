/*
 * Exposes the date that a holiday helper has worked out.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public interface IHolidayDayHelper
    {
        DateTime HolidayDateTime { get; }
    }
}
