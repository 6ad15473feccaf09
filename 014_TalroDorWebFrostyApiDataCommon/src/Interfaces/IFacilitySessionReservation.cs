/*
 * Declares the settable fields of one reservation record: its links to the session, an optional
 * team, an order item, a player and an optional reservation code, plus the host device it was made
 * from, its two dates and a played flag.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// A player's reservation of a facility session.
    /// </summary>
    public interface IFacilitySessionReservation
    {
        Guid Id { get; set; }

        Guid FacilitySessionId { get; set; }

        Guid? FacilitySessionTeamId { get; set; }

        Guid OrderItemId { get; set; }

        int PlayerId { get; set; }

        Guid? ReservationCodeId { get; set; }

        string GroupName { get; set; }

        string HostAddress { get; set; }

        string HostDeviceName { get; set; }

        short HostDeviceTypeId { get; set; }

        DateTime SessionDate { get; set; }

        DateTime ReservedOnDateTime { get; set; }

        bool HasPlayed { get; set; }
    }
}
