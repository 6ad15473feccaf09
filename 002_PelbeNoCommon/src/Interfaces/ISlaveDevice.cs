/*
 * Describes a device listed in ILoadableDevice.SlaveDeviceShooters: identity, shot count, ammo and
 * damage are read-only; only GunId and Index can be set.
 */
using System;
using PelbeNo.Common.Enums;

namespace PelbeNo.Common.Interfaces
{
    public interface ISlaveDevice
    {
        Guid Id { get; }
        DeviceType DeviceType { get; }
        uint DeviceId { get; }
        short GunId { get; set; }
        short Index { get; set; }
        short ShotCount { get; }
        SubType SubType { get; }
        short MaxAmmo { get; }
        short NormalDamage { get; }
        short TeamDamage { get; }
    }
}
