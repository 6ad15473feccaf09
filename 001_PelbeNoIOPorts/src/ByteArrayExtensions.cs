using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;

namespace PelbeNo.IO.Ports
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// True when both arrays hold the same bytes in the same order; two nulls are equal.
        /// </summary>
        public static bool ArrayEquals(this byte[] source, byte[] other)
        {
            if (source == null || other == null)
            {
                return source == other;
            }

            return source.SequenceEqual(other);
        }

        /// <summary>
        /// The value at the start of the bytes, in the byte order of EndianBitExtensions.
        /// </summary>
        public static short ToInt16(this IEnumerable<byte> value) => value.ToInt16(0);

        public static int ToInt32(this IEnumerable<byte> value) => value.ToInt32(0);

        public static ushort ToUInt16(this IEnumerable<byte> value) => value.ToUInt16(0);

        /// <summary>
        /// Writes the 32-bit CRC of the buffer into its last four bytes (see Crc32).
        /// </summary>
        public static void GenerateAndFillCrc(this byte[] source, bool isLittleEndian)
        {
            Crc32.GenerateAndFillCrc(source, isLittleEndian);
        }
    }
}
