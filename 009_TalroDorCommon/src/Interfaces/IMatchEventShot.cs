/*
 * Shot event with a nullable shooter id, the damage dealt, the hit location and the shooter's
 * device type.
 */
using System;

using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventShot : IMatchEvent
    {
        Guid? ShooterMatchHostDeviceId { get; }

        short AmountDamaged { get; }

        DeviceHitLocation HitLocation { get; }

        DeviceType ShooterDeviceType { get; }
    }
}
