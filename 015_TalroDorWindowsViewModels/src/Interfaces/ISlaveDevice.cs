/*
 * A device attached to a host device, identified by a Guid and a numeric id. It carries its type,
 * subtype, shot count, maximum ammo, and normal and team damage.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface ISlaveDevice
    {
        Guid Id { get; }

        uint DeviceId { get; }

        DeviceType DeviceType { get; }

        short ShotCount { get; }

        SubType SubType { get; }

        short MaxAmmo { get; }

        short NormalDamage { get; }

        short TeamDamage { get; }
    }
}
