using PelbeNo.IO.Ports.Zigbee.Hail;
using TalroDor.Common.Interfaces;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    /// <summary>
    /// The ammo and shot status of one device, as a headband's IR tactical status report gives it.
    /// </summary>
    public class MatchDeviceStatus : IMatchDeviceStatus
    {
        public MatchDeviceStatus(IIrTacticalDeviceStatus deviceStatus)
        {
            DeviceId = deviceStatus.DeviceId;
            Ammo = deviceStatus.GunMagAmount;
            ShotCount = deviceStatus.ShotCount;
            CO2MagazineAmount = deviceStatus.CO2MagAmount;
        }

        public uint DeviceId { get; }

        public short Ammo { get; }

        public short ShotCount { get; }

        public short CO2MagazineAmount { get; }
    }
}
