/*
 * One host device in a running match: its Zigbee address, player and device names, health and
 * respawn settings, an optional ranked id and heart-rate figures, player mode, role, difficulty,
 * membership, and the slave devices it carries.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Common.Interfaces
{
    /// <summary>
    /// A player's device in a match; MaxRespawns is the only member that can be set.
    /// </summary>
    public interface IMatchHostDevice
    {
        Guid Id { get; }
        string ZigbeeAddress { get; }
        string PlayerName { get; }
        string HostDeviceName { get; }
        short StartingHealth { get; }
        short RespawnTime { get; }
        short RespawnHealth { get; }
        int? RankedPlayerId { get; }
        short? MinimumHeartRate { get; }
        short? MaximumHeartRate { get; }
        short? AverageHeartRate { get; }
        /// <summary>
        /// This is an int, while the role's MaximumRespawns is a short, so a role value widens into
        /// it without a cast.
        /// </summary>
        int MaxRespawns { get; set; }
        HostDevicePlayerMode PlayerMode { get; }
        RoleType RoleType { get; }
        DeviceType DeviceType { get; }
        DifficultyFlag DifficultyFlag { get; }
        bool IsMember { get; }
        IEnumerable<ISlaveDevice> MatchSlaveDevices { get; }
    }
}
