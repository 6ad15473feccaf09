/*
 * Holds the status values reported for one device in a match: ammo, shot count and CO2 magazine
 * amount.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchDeviceStatus
    {
        uint DeviceId { get; }

        short Ammo { get; }

        short ShotCount { get; }

        short CO2MagazineAmount { get; }
    }
}
