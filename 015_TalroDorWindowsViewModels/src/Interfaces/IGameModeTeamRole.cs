/*
 * Describes one role within a team: device count limits, auto-fill, allowed host device types,
 * health, respawn duration and limit, player mode and role type.
 */
using System;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IGameModeTeamRole
    {
        Guid Id { get; }

        Guid GameModeTeamId { get; }

        string Name { get; }

        short MinimumDevices { get; }

        short MaximumDevices { get; }

        bool AutoFill { get; }

        HostDeviceTypes HostDeviceTypes { get; }

        short Health { get; }

        short AutoRespawnDuration { get; }

        short MaximumRespawns { get; }

        /// <summary>
        /// Ammo is nullable, so a role may leave it unset, while health and the respawn values
        /// always have a value.
        /// </summary>
        short? Ammo { get; }

        HostDevicePlayerMode PlayerMode { get; }

        RoleType RoleType { get; }
    }
}
