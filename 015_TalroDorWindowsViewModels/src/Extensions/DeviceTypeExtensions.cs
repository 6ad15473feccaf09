/*
 * Converts a device type to the matching host device type. Only the eight types with a case are
 * accepted, and any other type throws ArgumentOutOfRangeException.
 */
using System;

using TalroDor.Windows.ViewModels.Enums;

using TalroDor.Common.Enums;

using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Extensions
{
    public static class DeviceTypeExtensions
    {
        public static HostDeviceTypes ToHostDeviceType(this DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.PredatorGun:
                    return HostDeviceTypes.PredatorGun;

                case DeviceType.Vest:
                // HeadbandLite shares the Vest case, so on the host side it counts as a vest, not
                // a headband.
                case DeviceType.HeadbandLite:
                    return HostDeviceTypes.Vest;

                case DeviceType.Headband:
                    return HostDeviceTypes.Headband;

                case DeviceType.DominationBox:
                    return HostDeviceTypes.DominationBox;

                case DeviceType.Bell:
                    return HostDeviceTypes.Bell;

                case DeviceType.AerialAssault:
                    return HostDeviceTypes.AerialAssault;

                case DeviceType.RespawnDevice:
                    return HostDeviceTypes.RespawnDevice;

                case DeviceType.HeroBlast:
                    return HostDeviceTypes.HeroBlast;

                // Types such as M4, SpecOps, ZombieGun and RespawnGun have no case and end here,
                // so callers must not pass them.
                default:
                    throw new ArgumentOutOfRangeException("deviceType");
            }
        }
    }
}
