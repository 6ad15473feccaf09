/*
 * Ammo, shot and CO2 counts for one device, identified by DeviceId.
 */
namespace TalroDor.Common.Interfaces
{
    public interface IMatchDeviceStatus
    {
        uint DeviceId { get; }

        short Ammo { get; }

        short ShotCount { get; }

        short CO2MagazineAmount { get; }
    }
}
