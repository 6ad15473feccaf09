/*
 * A heal event that, unlike the forced variant, names the shooting host device, its device type
 * and the hit location.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchEventHealed : IMatchEvent
    {
        #region Properties

        short AmountHealed { get; }

        Guid ShooterMatchHostDeviceId { get; }

        short HitLocation { get; }

        DeviceType ShooterDeviceType { get; }

        #endregion Properties
    }
}
