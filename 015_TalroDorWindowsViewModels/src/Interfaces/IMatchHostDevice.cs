/*
 * Describes a player's host device within a match: its Zigbee address, player name, starting
 * health, respawn time, player mode, role type, difficulty flag and attached slave devices.
 */
using System;
using System.Collections.Generic;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchHostDevice
    {
        #region Properties

        Guid Id { get; }

        string ZigbeeAddress { get; }

        string PlayerName { get; }

        short StartingHealth { get; }

        short RespawnTime { get; }

        DeviceType DeviceType { get; }

        int? RankedPlayerId { get; }

        /// <summary>
        /// The heart rate values, like RankedPlayerId, are nullable, so any of them may be absent
        /// for a device.
        /// </summary>
        short? MinimumHeartRate { get; }

        short? MaximumHeartRate { get; }

        short? AverageHeartRate { get; }

        /// <summary>
        /// MaxRespawns is the only settable member of this interface.
        /// </summary>
        int MaxRespawns { get; set; }

        HostDevicePlayerMode PlayerMode { get; }

        RoleType RoleType { get; }

        DifficultyFlag DifficultyFlag { get; }

        IEnumerable<ISlaveDevice> MatchSlaveDevices { get; }

        #endregion Properties
    }
}
