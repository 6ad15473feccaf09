/*
 * Kill event whose shooter id is nullable, so it may name no shooter, plus prior health and hit
 * location.
 */
using System;

using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventKilled : IMatchEvent
    {
        Guid? ShooterMatchHostDeviceId { get; }

        short HealthBeforeDeath { get; }

        DeviceHitLocation HitLocation { get; }

        DeviceType ShooterDeviceType { get; }
    }
}
