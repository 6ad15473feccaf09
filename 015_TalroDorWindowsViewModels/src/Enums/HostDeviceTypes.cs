/*
 * Device kinds as bit flags, so one value can hold several kinds at once.
 */
using System;

namespace TalroDor.Windows.ViewModels.Enums {
    [Flags]
    public enum HostDeviceTypes {
        Vest = 1,
        PredatorGun = 2,
        Headband = 4,
        Bell = 8,
        DominationBox = 16,
        AerialAssault = 32,
        RespawnDevice = 64,
        HeroBlast = 128,
        /// <summary>
        /// All ORs every flag: 1+2+4+8+16+32+64+128 gives 255.
        /// </summary>
        All = (Vest | PredatorGun | Headband | Bell | DominationBox | AerialAssault | RespawnDevice | RespawnDevice | HeroBlast)
    }
}
