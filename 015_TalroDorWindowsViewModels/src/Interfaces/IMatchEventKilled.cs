/*
 * A kill event with the shooter, health before death and hit location. ShooterDeviceType is a
 * short here, not a DeviceType.
 */
using System;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchEventKilled : IMatchEvent
    {
        #region Properties

        Guid ShooterMatchHostDeviceId { get; }

        short ShooterDeviceType { get; }

        short HealthBeforeDeath { get; }

        short HitLocation { get; }

        #endregion Properties
    }
}
