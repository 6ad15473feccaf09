/*
 * Links a user id to a company, holding a PIN, names and daily report email choices. User is
 * get-only, so the link changes through UserId.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface ICompanyUser
    {
        int UserId { get; set; }

        IUser User { get; }

        Guid CompanyId { get; set; }

        string Pin { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }
        string FirstLastName { get; }

        bool ReceivesDailyUsageEmail { get; set; }

        bool ReceivesDailyReservationsEmail { get; set; }
    }
}
