/*
 * Turns a packed ulong back into a bit field struct by reflection. Each writable property with
 * BitFieldInfo gets the bits at its offset, masked to its length, as an enum, a bool (true for any
 * set bit) or its own numeric type. Other properties keep their defaults.
 */
using System;
using System.Reflection;
using PelbeNo.Common.Attributes;
using PelbeNo.IO.Ports.Zigbee.Hail.Utility;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Extensions
{
    public static class BitFieldExtensions
    {
        /// <summary>
        /// Unpacks a value into a bit field struct, the reverse of BitFieldUtility.ToULong.
        /// </summary>
        public static T CreateBitField<T>(this ulong value) where T : struct, IBitField
        {
            // The struct is boxed once so that every SetValue changes this same copy; on an
            // unboxed T each call would change only a temporary copy.
            object bitField = new T();
            foreach (var property in typeof(T).GetProperties())
            {
                var info = property.GetCustomAttribute<BitFieldInfoAttribute>();
                if (info == null || !property.CanWrite)
                {
                    continue;
                }

                var raw = (value >> info.Offset) & BitFieldUtility.Mask(info.Length);
                var type = property.PropertyType;
                object member = type.IsEnum ? Enum.ToObject(type, raw)
                    : type == typeof(bool) ? (object)(raw != 0)
                    : Convert.ChangeType(raw, type);
                property.SetValue(bitField, member);
            }

            return (T)bitField;
        }
    }
}
