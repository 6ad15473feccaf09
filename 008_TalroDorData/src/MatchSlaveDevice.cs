using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
    /// <summary>
    /// A gun or accessory carried by a match host device (table dbo.MatchSlaveDevices), with its
    /// settings and shot count.
    /// </summary>
    public class MatchSlaveDevice
    {
        public MatchSlaveDevice()
        {
            Id = Guid.NewGuid();
        }

        public MatchSlaveDevice(MatchSlaveDevice matchSlaveDevice)
        {
            Id = matchSlaveDevice.Id;
            MatchHostDeviceId = matchSlaveDevice.MatchHostDeviceId;
            DeviceType = matchSlaveDevice.DeviceType;
            SubType = matchSlaveDevice.SubType;
            MaxAmmo = matchSlaveDevice.MaxAmmo;
            NormalDamage = matchSlaveDevice.NormalDamage;
            TeamDamage = matchSlaveDevice.TeamDamage;
            ShotCount = matchSlaveDevice.ShotCount;
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey(nameof(MatchHostDevice))]
        public Guid MatchHostDeviceId { get; set; }
        public virtual MatchHostDevice MatchHostDevice { get; set; }

        public DeviceType DeviceType { get; set; }
        public SubType SubType { get; set; }
        public short MaxAmmo { get; set; }
        public short NormalDamage { get; set; }
        public short TeamDamage { get; set; }
        public short ShotCount { get; set; }
    }
}
