/*
 * Ammo settings for a device: reserve counts are unsigned ushort, magazine fields signed short.
 */
namespace PelbeNo.Common.Interfaces
{
    public interface IHostDeviceAmmo
    {
        ushort RespawnAmmo { get; set; }
        ushort StartingAmmo { get; set; }
        short MagazineCapacity { get; set; }
        short RoundsInMagazine { get; set; }
        ushort MaxAmmo { get; set; }
    }
}
