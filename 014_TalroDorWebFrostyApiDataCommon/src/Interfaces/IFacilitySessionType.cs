/*
 * Settings for one session type at a facility: booking lead days, permissions for online booking,
 * groups, coupons, pay later and tickets, the one-person limit, minimum age, members-only and
 * difficulty switches, and SessionMode.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IFacilitySessionType
    {
        Guid Id { get; set; }

        Guid FacilityId { get; set; }

        string Name { get; set; }
        
        int MinimumDaysToReserve { get; set; }

        bool IsOnlineAllowed { get; set; }
        bool HasOnePersonLimit { get; set; }
        bool IsCouponAllowed { get; set; }
        
        string DisplayName { get; set; }

        SessionMode Mode { get; set; }

        bool IsGroupsAllowed { get; set; }

        int MaxGroupSize { get; set; }
        int MinimumAge { get; set; }

        bool AllowPayLater { get; set; }

        bool AllowSessionTickets { get; set; }

        bool MembersOnly { get; set; }

        bool DifficultyEnabled { get; set; }
    }
}
