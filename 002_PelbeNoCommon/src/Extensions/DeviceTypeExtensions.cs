using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;

namespace PelbeNo.Common.Extensions
{
    public static class DeviceTypeExtensions
    {
        /// <summary>
        /// Device types whose enum member carries HostDeviceAttribute.
        /// </summary>
        public static IEnumerable<DeviceType> AllHostDeviceTypes => HostDeviceTypesWith(null);

        public static IEnumerable<DeviceType> AllTacticalHostDeviceTypes => HostDeviceTypesWith(typeof(TacticalAttribute));

        public static IEnumerable<DeviceType> AllApocalypseHostDeviceTypes => HostDeviceTypesWith(typeof(ApocalypseAttribute));

        public static IEnumerable<DeviceType> AllDraveZoHostDeviceTypes => HostDeviceTypesWith(typeof(DraveZoAttribute));

        /// <summary>
        /// Device types whose enum member carries AssignableLocalId.
        /// </summary>
        public static IEnumerable<DeviceType> AllAssignableLocalIdDeviceTypes => typeof(DeviceType).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(member => member.IsDefined(typeof(AssignableLocalId), false))
            .Select(member => (DeviceType)member.GetValue(null))
            .Distinct()
            .ToList();

        /// <summary>
        /// The display name of the device type, or its member name where it has none.
        /// </summary>
        public static string ToName(this DeviceType deviceType)
        {
            return deviceType.ToDisplayName(deviceType.ToString());
        }

        /// <summary>
        /// True when a DeviceType member of this value carries the attribute, such as IntelHex or
        /// GunCore; members that share the value count as one.
        /// </summary>
        public static bool HasAttribute(this DeviceType deviceType, Type attributeType)
        {
            return typeof(DeviceType).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => deviceType.Equals(field.GetValue(null)))
                .Any(field => field.IsDefined(attributeType, false));
        }

        /// <summary>
        /// A device shoots when its IR id can be assigned (guns, grenades, bombs, pods), the battery
        /// pack aside; in a player mode other than the normal one the zombie bite shoots too.
        /// </summary>
        public static bool CanShoot(this DeviceType deviceType, bool specialPlayerMode = false)
        {
            return deviceType != DeviceType.PGGun2Battery && deviceType.HasAttribute(typeof(AssignableLocalId))
                || specialPlayerMode && deviceType == DeviceType.ZombieBite;
        }

        /// <summary>
        /// The shooters that take game information V2 carry the 10-bit IR ids.
        /// </summary>
        public static bool CanShoot10Bit(this DeviceType deviceType, bool specialPlayerMode = false)
        {
            return deviceType.CanShoot(specialPlayerMode) && deviceType.HasAttribute(typeof(GameInfoV2Support));
        }

        private static IEnumerable<DeviceType> HostDeviceTypesWith(Type modeAttribute)
        {
            return typeof(DeviceType).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => field.IsDefined(typeof(HostDeviceAttribute), false) && (modeAttribute == null || field.IsDefined(modeAttribute, false)))
                .Select(field => (DeviceType)field.GetValue(null))
                .Distinct()
                .ToList();
        }
    }
}
