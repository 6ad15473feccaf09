/*
 * Same shape as ICompanyUser but tied to a FacilityId: user link, PIN, names and daily email
 * choices.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IFacilityUser
    {
        int UserId { get; set; }

        IUser User { get; }

        Guid FacilityId { get; set; }

        string Pin { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }
        string FirstLastName { get; }

        bool ReceivesDailyUsageEmail { get; set; }

        bool ReceivesDailyReservationsEmail { get; set; }
    }
}
