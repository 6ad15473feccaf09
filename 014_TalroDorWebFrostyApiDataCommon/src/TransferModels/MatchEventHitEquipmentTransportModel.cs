/*
 * Records an event where a shot hit a piece of equipment, with the devices involved, the amount,
 * the hit location and whether it killed.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.TransferModels
{
    public class MatchEventHitEquipmentTransportModel : MatchEventTransportModel
    {
        public DeviceType ShooterDeviceType { get; set; }
        public DeviceType EquipmentDeviceType { get; set; }
        public int AmountHit { get; set; }
        public DeviceHitLocation HitLocation { get; set; }
        public bool WasKilled { get; set; }
    }
}
