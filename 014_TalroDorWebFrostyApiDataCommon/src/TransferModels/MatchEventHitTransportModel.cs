/*
 * Records a hit on the player, with the shooter's optional match-player id, the amount, whether it
 * killed, the hit location and the shooter's device type.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.TransferModels
{
    public class MatchEventHitTransportModel : MatchEventTransportModel
    {
        public int? ShooterMatchPlayerId { get; set; }
        public int AmountHit { get; set; }
        public bool WasKilled { get; set; }
        public DeviceHitLocation HitLocation { get; set; }
        public DeviceType ShooterDeviceType { get; set; }
    }
}
