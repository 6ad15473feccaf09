/*
 * A hit event on a player, recording the shooter, amount, kill, hit location and shooter device,
 * and convertible to its transport model.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IMatchEventHit : IMatchEvent
    {
        /// <summary>
        /// Nullable, so a hit can have no shooter.
        /// </summary>
        int? ShooterMatchPlayerId { get; set; }

        IPlayer ShooterMatchPlayer { get; set; }

        int AmountHit { get; set; }

        bool WasKilled { get; set; }

        DeviceHitLocation HitLocation { get; set; }

        DeviceType ShooterDeviceType { get; set; }

        MatchEventHitTransportModel ToTransportModel();
    }
}
