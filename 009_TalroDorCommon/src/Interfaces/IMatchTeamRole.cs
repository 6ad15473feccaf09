/*
 * A role in a running match, tied back to its game mode team role by id, with health, respawn
 * limit, modes and the devices playing it.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IMatchTeamRole
    {
        string Name { get; }
        Guid GameModeTeamRoleId { get; }
        short Health { get; }
        short MaximumRespawns { get; }
        HostDevicePlayerMode PlayerMode { get; }
        RoleType RoleType { get; }
        GameModeType GameModeType { get; }
        IEnumerable<IMatchHostDevice> HostDevices { get; }
    }
}
