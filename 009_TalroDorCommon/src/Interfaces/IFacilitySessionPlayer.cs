using System;

namespace TalroDor.Common.Interfaces
{
    /// <summary>
    /// A player booked into a session, with the team and host device assigned to them.
    /// </summary>
    public interface IFacilitySessionPlayer
    {
        Guid Id { get; }
        string Name { get; }
        Guid? FacilitySessionTeamId { get; }
        string HostAddress { get; }
        short HostDeviceTypeId { get; }
        string HostDeviceName { get; }
        string PhoneConnectionId { get; }
    }
}
