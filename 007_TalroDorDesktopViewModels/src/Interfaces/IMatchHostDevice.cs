/*
 * Read view of a match host device: its identity, Zigbee address, player settings, optional
 * heart-rate figures and slave devices. MaxRespawns is the only member with a setter.
 */
using System;
using System.Collections.Generic;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IMatchHostDevice
    {
        Guid Id { get; }
        string ZigbeeAddress { get; }
        string PlayerName { get; }
        short RespawnTime { get; }
        short StartingHealth { get; }
        int? RankedPlayerId { get; }
        /// <summary>
        /// The heart-rate values and the ranked player id are nullable, so readers must handle
        /// values that are absent.
        /// </summary>
        short? MinimumHeartRate { get; }
        short? MaximumHeartRate { get; }
        short? AverageHeartRate { get; }
        int MaxRespawns { get; set; }
        HostDevicePlayerMode PlayerMode { get; }
        RoleType RoleType { get; }
        DeviceType DeviceType { get; }
        DifficultyFlag DifficultyFlag { get; }
        IEnumerable<ISlaveDevice> MatchSlaveDevices { get; }
    }
}
