using System;
using System.Reflection;
using PelbeNo.Common.Attributes;

namespace PelbeNo.Common.Extensions
{
    /// <summary>
    /// Packs an <see cref="IBitField"/> into a number and unpacks one from it, by the
    /// <see cref="BitFieldInfoAttribute"/> of each property.
    /// </summary>
    public static class BitFieldExtensions
    {
        public static ulong ToULong(this IBitField bitField)
        {
            ulong result = 0;
            foreach (var property in bitField.GetType().GetProperties())
            {
                var info = property.GetCustomAttribute<BitFieldInfoAttribute>();
                if (info == null)
                {
                    continue;
                }

                var mask = (1UL << info.Length) - 1;
                var value = Convert.ToUInt64(Convert.ToInt64(property.GetValue(bitField)));
                result |= (value & mask) << info.Offset;
            }

            return result;
        }

        public static byte ToByte(this IBitField bitField)
        {
            return (byte)bitField.ToULong();
        }

        public static ushort ToUShort(this IBitField bitField)
        {
            return (ushort)bitField.ToULong();
        }

        public static T CreateBitField<T>(this ulong value) where T : IBitField, new()
        {
            object bitField = new T();
            foreach (var property in typeof(T).GetProperties())
            {
                var info = property.GetCustomAttribute<BitFieldInfoAttribute>();
                if (info == null)
                {
                    continue;
                }

                var part = (value >> info.Offset) & ((1UL << info.Length) - 1);
                var type = property.PropertyType.IsEnum ? Enum.GetUnderlyingType(property.PropertyType) : property.PropertyType;
                var converted = Convert.ChangeType(part, type);
                property.SetValue(bitField, property.PropertyType.IsEnum ? Enum.ToObject(property.PropertyType, converted) : converted);
            }

            return (T)bitField;
        }
    }
}
