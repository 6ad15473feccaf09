/*
 * One team of a facility session, with its color and session date, and its players given as a
 * list.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IFacilitySessionTeamTransportModel
    {
        Guid FacilitySessionTeamId { get; }
        Guid FacilitySessionId { get; }
        string Name { get; }
        TeamColor ColorTypeId { get; }
        DateTime SessionDate { get; }
        IList<IFacilitySessionPlayer> Players { get; }
    }
}
