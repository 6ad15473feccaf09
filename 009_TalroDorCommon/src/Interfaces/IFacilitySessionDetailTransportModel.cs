using System;
using System.Collections.Generic;

namespace TalroDor.Common.Interfaces
{
    /// <summary>
    /// A session's teams and reservations, from a ranked or an unranked session.
    /// </summary>
    public interface IFacilitySessionDetailTransportModel
    {
        Guid FacilitySessionId { get; }
        List<IFacilitySessionTeamTransportModel> Teams { get; }
        List<IFacilitySessionPlayer> Reservations { get; }
    }
}
