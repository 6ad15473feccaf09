/*
 * Extension methods that classify a DeviceType. They test membership in a fixed set of peer-report
 * devices, translate a type to a HostDeviceTypes value, check whether the type's enum member
 * carries a host attribute, and give how many IDs a type needs. The methods are independent of one
 * another and share no state apart from the read-only array.
 */
using System;
using System.Linq;

using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports;

namespace TalroDor.Desktop.ViewModels.Extensions
{
    public  static class DeviceTypeExtensions
    {
        /// <summary>
        /// The smart devices, which keep their own kill and hit totals and so take the host peer
        /// reports (the same kinds as MatchHostDeviceViewModel.IsSmartDevice).
        /// </summary>
        public static readonly DeviceType[] PeerReportDeviceTypes = { DeviceType.Laser, DeviceType.IcDuino, DeviceType.InvictusWeapon, DeviceType.Hades };

        /// <summary>
        /// Does a linear search over the four-entry array, so any other type gives false, including
        /// default or undefined enum values.
        /// </summary>
        public static bool IsPeerReportDevice(this DeviceType deviceType) => PeerReportDeviceTypes.Contains(deviceType);

        /// <summary>
        /// Several device types share one host type: HawketPro and HawketSA both give Predator2,
        /// and Straive9 and talroDorProxyHost both give InfraRed3. Any type without a case, for
        /// example PShot or Katana, throws ArgumentOutOfRangeException, so callers must be ready
        /// for that exception.
        /// </summary>
        public static HostDeviceTypes ToHostDeviceType(this DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.pShotMax: return HostDeviceTypes.PShotMax;
                case DeviceType.HawketPro:
                case DeviceType.HawketSA: return HostDeviceTypes.Predator2;
                case DeviceType.Katana3Pro: return HostDeviceTypes.Katana3;
                case DeviceType.SA100: return HostDeviceTypes.SA100;
                case DeviceType.Straive9:
                case DeviceType.talroDorProxyHost: return HostDeviceTypes.InfraRed3;
                case DeviceType.Straive9v2: return HostDeviceTypes.Straive90;
                case DeviceType.Games100: return HostDeviceTypes.Games100;
                case DeviceType.GameMaker100: return HostDeviceTypes.GameMaker100;
                case DeviceType.RHR2: return HostDeviceTypes.RHR2;
                case DeviceType.Recon13: return HostDeviceTypes.Recon13;
                case DeviceType.ESM100: return HostDeviceTypes.ESM100;
                case DeviceType.Eclipse: return HostDeviceTypes.Eclipse;
                case DeviceType.Eclipse200: return HostDeviceTypes.Eclipse200;
                case DeviceType.Eclipse200PRO: return HostDeviceTypes.Eclipse200PRO;
                case DeviceType.Eclipse300: return HostDeviceTypes.Eclipse300;
                default:
                    throw new ArgumentOutOfRangeException(nameof(deviceType));
            }
        }

        public static bool IsHostDevice(this DeviceType deviceType)
        {
            // The result depends only on HostDeviceAttribute being present on the enum member. It
            // does not depend on the cases listed in ToHostDeviceType.
            var result = deviceType.HasAttribute(typeof(HostDeviceAttribute));
            return result;
        }

        /// <summary>
        /// Returns 4 for GameMaker100 and Eclipse, 2 for Eclipse200, 1 for the listed single-ID
        /// types and 0 for everything else. SA100, Straive9 and Recon13, for instance, map to a
        /// host type in ToHostDeviceType but fall to the default here and give 0.
        /// </summary>
        public static int ToRequiredIdCount(this DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.GameMaker100:
                case DeviceType.Eclipse:
                    return 4;
                case DeviceType.Eclipse200:
                    return 2;
                case DeviceType.pShotMax:
                case DeviceType.PShot:
                case DeviceType.PShotPro:
                case DeviceType.Katana3Pro:
                case DeviceType.RHR2:
                case DeviceType.Katana:
                case DeviceType.Katana2:
                case DeviceType.Predator:
                case DeviceType.HawketSA:
                case DeviceType.Recon10:
                case DeviceType.Games50:
                case DeviceType.Games100:
                case DeviceType.Straive5:
                case DeviceType.SA50:
                case DeviceType.ESM100:
                case DeviceType.ESM50:
                case DeviceType.Eclipse100:
                case DeviceType.Eclipse100PRO:
                case DeviceType.Eclipse200PRO:
                case DeviceType.Eclipse300:
                    return 1;
                default:
                    return 0;
            }
        }
    }
}
