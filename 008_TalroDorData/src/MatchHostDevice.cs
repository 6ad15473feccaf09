using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// A player's host device in a match role (table dbo.MatchHostDevices), with the slave devices
    /// (guns and accessories) it carried.
    /// </summary>
    public class MatchHostDevice : IMatchHostDevice
    {
        public MatchHostDevice()
        {
            Id = Guid.NewGuid();
            MatchSlaveDevices = new List<MatchSlaveDevice>();
        }

        /// <summary>
        /// Copies the scalar fields and ids only; the slave devices are saved apart by the caller.
        /// </summary>
        public MatchHostDevice(MatchHostDevice matchHostDevice)
        {
            Id = matchHostDevice.Id;
            MatchTeamRoleId = matchHostDevice.MatchTeamRoleId;
            ZigbeeAddress = matchHostDevice.ZigbeeAddress;
            PlayerName = matchHostDevice.PlayerName;
            RankedPlayerId = matchHostDevice.RankedPlayerId;
            DeviceType = matchHostDevice.DeviceType;
            DifficultyFlag = matchHostDevice.DifficultyFlag;
            IsMember = matchHostDevice.IsMember;
            Bonus = matchHostDevice.Bonus;
            MaximumHeartRate = matchHostDevice.MaximumHeartRate;
            MinimumHeartRate = matchHostDevice.MinimumHeartRate;
            AverageHeartRate = matchHostDevice.AverageHeartRate;
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey(nameof(MatchTeamRole))]
        public Guid MatchTeamRoleId { get; set; }
        public virtual MatchTeamRole MatchTeamRole { get; set; }

        public string ZigbeeAddress { get; set; }
        public string PlayerName { get; set; }
        public int? RankedPlayerId { get; set; }
        public DeviceType DeviceType { get; set; }
        public DifficultyFlag DifficultyFlag { get; set; }
        public bool IsMember { get; set; }
        public decimal Bonus { get; set; }
        public short? MaximumHeartRate { get; set; }
        public short? MinimumHeartRate { get; set; }
        public short? AverageHeartRate { get; set; }

        public virtual ICollection<MatchSlaveDevice> MatchSlaveDevices { get; set; }

        // Not stored: the device's name is only known while it is loaded.
        [NotMapped]
        public string HostDeviceName { get; set; }

        // The role settings live on the match team role the device played.
        short IMatchHostDevice.StartingHealth => MatchTeamRole.Health;
        short IMatchHostDevice.RespawnHealth => MatchTeamRole.Health;
        short IMatchHostDevice.RespawnTime => MatchTeamRole.AutoRespawnDuration;
        int IMatchHostDevice.MaxRespawns
        {
            get => MatchTeamRole.MaximumRespawns;
            set => MatchTeamRole.MaximumRespawns = (short)value;
        }
        HostDevicePlayerMode IMatchHostDevice.PlayerMode => MatchTeamRole.PlayerMode;
        RoleType IMatchHostDevice.RoleType => MatchTeamRole.RoleType;
        IEnumerable<ISlaveDevice> IMatchHostDevice.MatchSlaveDevices => MatchSlaveDevices;
    }
}
