using System;
using System.Reflection;
using PelbeNo.Common.Attributes;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Utility
{
    /// <summary>
    /// Packs a bit field struct: each property marked with BitFieldInfo is masked to its length and
    /// shifted to its offset. Bits above the width the caller asks for are cut off.
    /// </summary>
    public static class BitFieldUtility
    {
        public static ulong ToULong(this IBitField bitField)
        {
            ulong value = 0;
            foreach (var property in bitField.GetType().GetProperties())
            {
                var info = property.GetCustomAttribute<BitFieldInfoAttribute>();
                if (info == null)
                {
                    continue;
                }

                var raw = Convert.ToUInt64(property.GetValue(bitField));
                value |= (raw & Mask(info.Length)) << info.Offset;
            }

            return value;
        }

        public static byte ToByte(this IBitField bitField) => (byte)bitField.ToULong();

        public static ushort ToUShort(this IBitField bitField) => (ushort)bitField.ToULong();

        internal static ulong Mask(byte length) => length >= 64 ? ulong.MaxValue : (1UL << length) - 1;
    }
}
