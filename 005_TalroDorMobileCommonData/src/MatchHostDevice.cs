/*
 * Copies one host device taking part in a match into a settable object. It keeps the device's
 * player, respawn, health, heart-rate, role and difficulty values, and MatchTeamRole builds one of
 * these for each of its devices.
 */
using TalroDor.Common.Interfaces;
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Mobile.Common.Data
{
    public class MatchHostDevice : IMatchHostDevice
    {
        public MatchHostDevice() { }
        /// <summary>
        /// Each value the interface exposes is copied as it stands, and nullable values such as the
        /// heart rates and RankedPlayerId carry their nulls over. Devices reach this constructor
        /// through MatchTeamRole's deferred projection, so a fresh copy is made on every
        /// enumeration there.
        /// </summary>
        public MatchHostDevice(IMatchHostDevice device)
        {
            Id = device.Id;
            ZigbeeAddress = device.ZigbeeAddress;
            PlayerName = device.PlayerName;
            HostDeviceName = device.HostDeviceName;
            RespawnTime = device.RespawnTime;
            RespawnHealth = device.RespawnHealth;
            StartingHealth = device.StartingHealth;
            RankedPlayerId = device.RankedPlayerId;
            MinimumHeartRate = device.MinimumHeartRate;
            MaximumHeartRate = device.MaximumHeartRate;
            AverageHeartRate = device.AverageHeartRate;
            MaxRespawns = device.MaxRespawns;
            PlayerMode = device.PlayerMode;
            RoleType = device.RoleType;
            DeviceType = device.DeviceType;
            DifficultyFlag = device.DifficultyFlag;
            IsMember = device.IsMember;
        }
        public Guid Id { get; set; }
        public string ZigbeeAddress { get; set; }
        public string PlayerName { get; set; }
        public string HostDeviceName { get; set; }
        public short RespawnTime { get; set; }
        public short RespawnHealth { get; set; }
        public short StartingHealth { get; set; }
        public int? RankedPlayerId { get; set; }
        public short? MinimumHeartRate { get; set; }
        public short? MaximumHeartRate { get; set; }
        public short? AverageHeartRate { get; set; }
        public int MaxRespawns { get; set; }
        public HostDevicePlayerMode PlayerMode { get; set; }
        public RoleType RoleType { get; set; }
        public DeviceType DeviceType { get; set; }
        public DifficultyFlag DifficultyFlag { get; set; }
        public bool IsMember { get; set; }

        /// <summary>
        /// Neither constructor sets this collection, so after a copy it stays null until a caller
        /// assigns it. Code that enumerates it must either set it first or check for null.
        /// </summary>
        public IEnumerable<ISlaveDevice> MatchSlaveDevices { get; set; }
    }
}
