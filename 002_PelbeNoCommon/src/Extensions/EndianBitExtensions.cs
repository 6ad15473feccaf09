using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PelbeNo.Common.Enums;

namespace PelbeNo.Common.Extensions
{
    public static class EndianBitExtensions
    {
        /// <summary>
        /// Process-wide switch shared by every conversion below. False (the default) means
        /// big-endian output and input, because BitConverter produces the machine's order, which on
        /// .NET Framework is little-endian.
        /// </summary>
        public static bool IsLittleEndian { get; set; }

        /// <summary>
        /// Converts a bool to an array of bytes and keeps the endianness.
        /// </summary>
        public static byte[] GetBytes(this bool value)
        {
            // Reversing BitConverter's bytes turns the little-endian result into big-endian, e.g.
            // 1 becomes 00 00 00 01 for an int.
            if (!IsLittleEndian) return BitConverter.GetBytes(value).Reverse().ToArray();

            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Converts a char to an array of bytes and keeps the endianness.
        /// </summary>
        public static byte[] GetBytes(this char value)
        {
            if (!IsLittleEndian) return BitConverter.GetBytes(value).Reverse().ToArray();

            return BitConverter.GetBytes(value);
        }


        /// <summary>
        /// Converts a double to an array of bytes and keeps the endianness.
        /// </summary>
        public static byte[] GetBytes(this double value)
        {
            if (!IsLittleEndian) return BitConverter.GetBytes(value).Reverse().ToArray();

            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Converts a float to an array of bytes and keeps the endianness.
        /// </summary>
        public static byte[] GetBytes(this float value)
        {
            if (!IsLittleEndian) return BitConverter.GetBytes(value).Reverse().ToArray();

            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Converts an int (Int32) to an array of bytes and keeps the endianness.
        /// </summary>
        public static byte[] GetBytes(this int value)
        {
            if (!IsLittleEndian) return BitConverter.GetBytes(value).Reverse().ToArray();

            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Converts an long (Int64) to an array of bytes and keeps the endianness.
        /// </summary>
        public static byte[] GetBytes(this long value)
        {
            if (!IsLittleEndian) return BitConverter.GetBytes(value).Reverse().ToArray();

            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Converts a short (Int16) to an array of bytes and keeps the endianness.
        /// </summary>
        public static byte[] GetBytes(this short value)
        {
            if (!IsLittleEndian) return BitConverter.GetBytes(value).Reverse().ToArray();

            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Converts a unit (UInt32) to an array of bytes and keeps the endianness.
        /// </summary>
        public static byte[] GetBytes(this uint value)
        {
            if (!IsLittleEndian) return BitConverter.GetBytes(value).Reverse().ToArray();

            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Converts an unsigned long (UInt64) to an array of bytes and keeps the endianness.
        /// </summary>
        public static byte[] GetBytes(this ulong value)
        {
            if (!IsLittleEndian) return BitConverter.GetBytes(value).Reverse().ToArray();

            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Converts an unsigned short (UInt16) to an array of bytes and keeps the endianness.
        /// </summary>
        public static byte[] GetBytes(this ushort value)
        {
            if (!IsLittleEndian) return BitConverter.GetBytes(value).Reverse().ToArray();

            return BitConverter.GetBytes(value);
        }



        /// <summary>
        /// Uses the string's char count as the byte count, which for ASCII matches the encoded
        /// length.
        /// </summary>
        public static byte[] GetBytes(this string value, StringEncoding encoding)
        {
            return GetBytes(value, encoding, value.Length);
        }

        /// <summary>
        /// Always returns exactly count bytes. Longer text is truncated, and shorter text is padded
        /// with zero bytes, e.g. "AB" with count 4 gives 41 42 00 00.
        /// </summary>
        public static byte[] GetBytes(this string value, StringEncoding encoding, int count)
        {
            byte[] ret = new byte[count];
            byte[] str;

            switch (encoding)
            {
                case StringEncoding.ASCII:
                    str = Encoding.ASCII.GetBytes(value);
                    break;
                default:
                    // Only ASCII is handled, and any other encoding throws before any bytes are
                    // produced.
                    throw new ArgumentOutOfRangeException(nameof(encoding));
            }

            for (int i = 0; i < count; i++)
            {
                // Stops copying at the end of the encoded text, so the rest of ret keeps its zero
                // fill.
                if (str.Length <= i) break;
                ret[i] = str[i];
            }

            return ret;
        }



        /// <summary>
        /// Reads 2 bytes from the stream and converts them to an unsigned short (UInt16) in Big Endian
        /// </summary>
        public static ushort ReadUInt16_BE(this BinaryReader reader)
        {
            // The first byte read is the high byte, e.g. 0x12 then 0x34 gives 0x1234, whatever
            // IsLittleEndian says.
            ushort a = (ushort)(reader.ReadByte() << 8);
            ushort b = reader.ReadByte();

            return (ushort)(a | b);
        }

        /// <summary>
        /// Reads 4 bytes from the stream and converts them to an unsigned int (UInt32) in Big Endian
        /// </summary>
        public static uint ReadUInt32_BE(this BinaryReader reader)
        {
            // Shifts each earlier byte up by 8 as the next one is ORed in, so the first of the
            // four bytes ends up highest. The int cast back to uint keeps all 32 bits.
            int a = (reader.ReadByte() << 8) | (reader.ReadByte());
            int b = (a << 8) | (reader.ReadByte());

            return (uint)((b << 8) | (reader.ReadByte()));
        }



        public static short ToInt16(this byte[] value, int startIndex)
        {
            // Reversing the whole array moves the value that started at startIndex to Length - 2 -
            // startIndex. For example, a 6-byte array with startIndex 2 reads reversed index 2,
            // which covers the original bytes 2..3 in big-endian order.
            if (!IsLittleEndian) return BitConverter.ToInt16(value.Reverse().ToArray(), value.Length - 2 - startIndex);

            return BitConverter.ToInt16(value, startIndex);
        }

        /// <summary>
        /// The IEnumerable overloads copy to an array first, so the same index rules apply.
        /// </summary>
        public static short ToInt16(this IEnumerable<byte> value, int startIndex)
        {
            return ToInt16(value.ToArray(), startIndex);
        }

        public static int ToInt32(this byte[] value, int startIndex)
        {
            if (!IsLittleEndian) return BitConverter.ToInt32(value.Reverse().ToArray(), value.Length - 4 - startIndex);

            return BitConverter.ToInt32(value, startIndex);
        }

        public static int ToInt32(this IEnumerable<byte> value, int startIndex)
        {
            return ToInt32(value.ToArray(), startIndex);
        }

        public static long ToInt64(this byte[] value, int startIndex)
        {
            if (!IsLittleEndian) return BitConverter.ToInt64(value.Reverse().ToArray(), value.Length - 8 - startIndex);

            return BitConverter.ToInt64(value, startIndex);
        }

        public static long ToInt64(this IEnumerable<byte> value, int startIndex)
        {
            return ToInt64(value.ToArray(), startIndex);
        }

        public static float ToSingle(this byte[] value, int startIndex)
        {
            if (!IsLittleEndian) return BitConverter.ToSingle(value.Reverse().ToArray(), value.Length - 4 - startIndex);

            return BitConverter.ToSingle(value, startIndex);
        }

        public static float ToSingle(this IEnumerable<byte> value, int startIndex)
        {
            return ToSingle(value.ToArray(), startIndex);
        }

        /// <summary>
        /// Gives upper-case hex with no separators, e.g. {0x0A, 0xFF} gives "0AFF". This ignores
        /// IsLittleEndian.
        /// </summary>
        public static string ToString(this byte[] value)
        {
            return BitConverter.ToString(value).Replace("-", "");
        }

        public static string ToString(this IEnumerable<byte> value)
        {
            return ToString(value.ToArray());
        }

        public static string ToString(this byte[] value, int startIndex)
        {
            // Skip and Take clamp out-of-range values, so an oversized startIndex or length gives
            // a shorter or empty string instead of throwing.
            return BitConverter.ToString(value.Skip(startIndex).ToArray()).Replace("-", "");
        }

        public static string ToString(this IEnumerable<byte> value, int startIndex)
        {
            return ToString(value.ToArray(), startIndex);
        }

        public static string ToString(this byte[] value, int startIndex, int length)
        {
            return BitConverter.ToString(value.Skip(startIndex).Take(length).ToArray()).Replace("-", "");
        }

        public static string ToString(this IEnumerable<byte> value, int startIndex, int length)
        {
            return ToString(value.ToArray(), startIndex, length);
        }

        public static ushort ToUInt16(this byte[] value, int startIndex)
        {
            if (!IsLittleEndian) return BitConverter.ToUInt16(value.Reverse().ToArray(), value.Length - 2 - startIndex);

            return BitConverter.ToUInt16(value, startIndex);
        }

        public static ushort ToUInt16(this IEnumerable<byte> value, int startIndex)
        {
            return ToUInt16(value.ToArray(), startIndex);
        }

        public static uint ToUInt32(this byte[] value, int startIndex)
        {
            if (!IsLittleEndian) return BitConverter.ToUInt32(value.Reverse().ToArray(), value.Length - 4 - startIndex);

            return BitConverter.ToUInt32(value, startIndex);
        }

        public static uint ToUInt32(this IEnumerable<byte> value, int startIndex)
        {
            return ToUInt32(value.ToArray(), startIndex);
        }

        public static ulong ToUInt64(this byte[] value, int startIndex)
        {
            if (!IsLittleEndian) return BitConverter.ToUInt64(value.Reverse().ToArray(), value.Length - 8 - startIndex);

            return BitConverter.ToUInt64(value, startIndex);
        }

        public static ulong ToUInt64(this IEnumerable<byte> value, int startIndex)
        {
            return ToUInt64(value.ToArray(), startIndex);
        }
    }
}
