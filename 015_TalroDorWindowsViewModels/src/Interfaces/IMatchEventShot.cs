/*
 * A hit event that names the shooter and its device type, stored as a short, along with the damage
 * amount and hit location.
 */
using System;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchEventShot : IMatchEvent
    {
        #region Properties

        Guid ShooterMatchHostDeviceId { get; }

        short ShooterDeviceType { get; }

        short AmountDamaged { get; }

        short HitLocation { get; }

        #endregion Properties
    }
}
