/*
 * Bit flags for host device kinds, one bit each from 1 up to 1 << 10, so one value can name
 * several kinds joined with bitwise OR.
 */
using System;

namespace TalroDor.Common.Enums
{
    [Flags]
    public enum HostDeviceTypes
    {
        Vest = 1,
        PredatorGun = 1 << 1,
        Headband = 1 << 2,
        Bell = 1 << 3,
        DominationBox = 1 << 4,
        AerialAssault = 1 << 5,
        RespawnDevice = 1 << 6,
        HeroBlast = 1 << 7,
        ShootingGalleryClients = 1 << 8,
        IRTargetWireless = 1 << 9,
        IRTargetWired= 1 << 10,
        /// <summary>
        /// All ORs all eleven bits, giving 2047 (0x7FF); a new member must be added here as well or
        /// All will not include it.
        /// </summary>
        All = Vest | PredatorGun | Headband | Bell | DominationBox | AerialAssault | RespawnDevice | HeroBlast | IRTargetWireless | IRTargetWired | ShootingGalleryClients
    }
}
