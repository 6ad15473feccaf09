/*
 * A hit on equipment: shooter and equipment device types, amount, location and kill flag, plus
 * conversion to its transport model.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IMatchEventHitEquipment : IMatchEvent
    {
        DeviceType ShooterDeviceType { get; set; }

        DeviceType EquipmentDeviceType { get; set; }

        int AmountHit { get; set; }

        DeviceHitLocation HitLocation { get; set; }

        bool WasKilled { get; set; }

        MatchEventHitEquipmentTransportModel ToTransportModel();
    }
}
