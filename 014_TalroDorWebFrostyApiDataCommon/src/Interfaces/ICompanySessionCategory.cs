/*
 * Named session category belonging to a company; IsReadOnly is get-only, so callers cannot set it
 * through this interface.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface ICompanySessionCategory
    {
        Guid CompanyId { get; set; }
        Guid Id { get; set; }
        bool IsReadOnly { get; }
        string Name { get; set; }
        bool ReservationNotification { get; set; }
    }
}
