/*
 * Describes a company discount that can be limited by facility, weekday flags and an optional date
 * window, and that may require a manager.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IDiscount
    {
        Guid Id { get; set; }
        string Name { get; set; }
        double Value { get; set; }
        DiscountType Type { get; set; }
        Guid CompanyId { get; set; }
        int OwnerId { get; set; }
        bool IsCompanyWide { get; set; }
        DayOfWeekFlag DayOfWeek { get; set; }
        DateTime? StartDateTime { get; set; }
        DateTime? EndDateTime { get; set; }
        DateTime? CreatedDateTime { get; set; }
        bool RequiresManager { get; set; }
        /// <summary>
        /// Takes a UTC time together with a time zone, so callers pass UTC times rather than local
        /// ones.
        /// </summary>
        bool IsValidFor(Guid facilityId, DateTime utcDateTime, TimeZoneInfo timeZoneInfo);
        decimal GetRawDiscount(decimal itemPrice, decimal quantity);
    }
}
