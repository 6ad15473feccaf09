/*
 * One role of a game mode team: device limits, host device types, health, respawn rules and ammo.
 * GameModeTeamId and Ammo are nullable, so either may be absent.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IGameModeTeamRole
    {
        Guid Id { get; }
        Guid? GameModeTeamId { get; }
        string Name { get; }
        short MinimumDevices { get; }
        short MaximumDevices { get; }
        bool AutoFill { get; }
        HostDeviceTypes HostDeviceTypes { get; }
        short Health { get; }
        short AutoRespawnDuration { get; }
        short MaximumRespawns { get; }
        short? Ammo { get; }
        HostDevicePlayerMode PlayerMode { get; }
        RoleType RoleType { get; }
    }
}
