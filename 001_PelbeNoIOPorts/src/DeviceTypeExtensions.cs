using System;
using System.Linq;
using System.Reflection;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports
{
    public static class DeviceTypeExtensions
    {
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
    }
}
