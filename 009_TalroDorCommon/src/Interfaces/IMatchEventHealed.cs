/*
 * Heal event with a required shooter id, the amount, the hit location and the shooter's device
 * type.
 */
using System;

using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventHealed : IMatchEvent
    {
        Guid ShooterMatchHostDeviceId { get; }

        short AmountHealed { get; } 

        DeviceHitLocation HitLocation { get; }

        DeviceType ShooterDeviceType { get; }
    }
}
