using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// A gun or accessory carried by a match host device (table dbo.MatchSlaveDevices), with its
    /// settings and shot count.
    /// </summary>
    public class MatchSlaveDevice : ISlaveDevice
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

        // Radio id and load positions are only known while the device is loaded; they are not stored.
        [NotMapped]
        public uint DeviceId { get; set; }
        [NotMapped]
        public short GunId { get; set; }
        [NotMapped]
        public short Index { get; set; }
    }
}
