/*
 * Converts between numbers and their hexadecimal text stored as ASCII bytes. The readers take two,
 * four or eight digit bytes starting at startIndex, most significant digit first, decode each one
 * through ConvertAsciiToByte and shift it into place. GetAsciiBytes and AddAsciiByte go the other
 * way and write a byte as two uppercase digits. For example, the bytes 0x31 0x46 ("1F") read back
 * as 31, and 31 is written as those same two bytes.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace PelbeNo.Common.Extensions
{
    public static class AsciiExtensions
    {
        /// <summary>
        /// Only '0' to '9' and uppercase 'A' to 'F' decode. Lowercase letters and any other byte
        /// give 0 rather than an error, so a bad digit reads as zero.
        /// </summary>
        private static byte ConvertAsciiToByte(this byte asciiHex)
        {
            byte value;
            if (asciiHex >= 0x41 && asciiHex <= 0x46)
            {
                value = (byte)(10 + (asciiHex - 0x41));
            }
            else if (asciiHex >= 0x30 && asciiHex <= 0x39)
            {
                value = (byte)(asciiHex - 0x30);
            }
            else
            {
                value = 0;
            }

            return value;
        }

        public static byte ToByteFromAscii(this IEnumerable<byte> asciiHex, int startIndex)
        {
            // The input is enumerated once into a list. If fewer than two bytes remain from
            // startIndex, First throws InvalidOperationException.
            var hex = asciiHex.ToList();

            var result = (byte)(ConvertAsciiToByte(hex.Skip(startIndex).First()) << 4);

            result += ConvertAsciiToByte(hex.Skip(startIndex + 1).First());
            return result;
        }

        public static ushort ToUInt16FromAscii(this IEnumerable<byte> asciiHex, int startIndex)
        {
            var hex = asciiHex.ToList();

            // Each digit fills four bits, from bits 12-15 down to bits 0-3, so "00FF" gives 0 + 0
            // + (15 << 4) + 15 = 255.
            var result = (ushort)(ConvertAsciiToByte(hex.Skip(startIndex).First()) << 12);
            var value = ConvertAsciiToByte(hex.Skip(startIndex + 1).First());
            result += (ushort)(value << 8);
            value = ConvertAsciiToByte(hex.Skip(startIndex + 2).First());
            result += (ushort)(value << 4);
            value = ConvertAsciiToByte(hex.Skip(startIndex + 3).First());
            result += value;

            return result;
        }

        public static uint ToUInt32FromAscii(this IEnumerable<byte> asciiHex, int startIndex)
        {
            var hex = asciiHex.ToList();

            // The cast to uint comes before the shift, so the top digit lands in bits 28-31 of an
            // unsigned value; "FFFFFFFF" gives uint.MaxValue.
            var result = (uint)ConvertAsciiToByte(hex.Skip(startIndex).First()) << 28;
            var value = ConvertAsciiToByte(hex.Skip(startIndex + 1).First());
            result += (uint)value << 24;
            value = ConvertAsciiToByte(hex.Skip(startIndex + 2).First());
            result += (uint)value << 20;
            value = ConvertAsciiToByte(hex.Skip(startIndex + 3).First());
            result += (uint)value << 16;
            value = ConvertAsciiToByte(hex.Skip(startIndex + 4).First());
            result += (uint)value << 12;
            value = ConvertAsciiToByte(hex.Skip(startIndex + 5).First());
            result += (uint)value << 8;
            value = ConvertAsciiToByte(hex.Skip(startIndex + 6).First());
            result += (uint)value << 4;
            value = ConvertAsciiToByte(hex.Skip(startIndex + 7).First());
            result += value;

            return result;
        }

        public static byte[] GetAsciiBytes(this byte value)
        {
            // The "X" format gives no leading zero, so a single digit is padded: 10 becomes "A",
            // then "0A". The text is always two characters.
            var temp = value.ToString("X");
            if (temp.Length == 1)
                temp = "0" + temp;

            return temp.GetBytes(StringEncoding.ASCII);
        }

        public static void AddAsciiByte(this List<byte> list, byte value)
        {
            list.AddRange(value.GetAsciiBytes());
        }
    }
}
