/*
 * A team in a running match, with its color and both its roles and its host devices.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IMatchTeam
    {
        string Name { get; }
        TeamColor TeamColor { get; }
        IEnumerable<IMatchTeamRole> Roles { get; }
        IEnumerable<IMatchHostDevice> HostDevices { get; }
    }
}
