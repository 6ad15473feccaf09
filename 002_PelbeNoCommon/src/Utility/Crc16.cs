using System;

namespace PelbeNo.Common.Utility
{
    /// <summary>
    /// The 16-bit counterpart of <see cref="Crc32"/>: the same bitwise routine with the generator
    /// polynomial 0x1021, starting from 0xFFFF, the CRC held in the last two bytes of a packet.
    /// </summary>
    public class Crc16
    {
        public static ushort CRCGet(byte[] buffer)
        {
            return CRCGet(buffer, false);
        }

        public static ushort CRCGet(byte[] buffer, bool isLittleEndian)
        {
            ushort crc = 0xFFFF;
            for (var index = 0; index < buffer.Length; index++)
            {
                for (byte mask = 0x80; mask != 0; mask >>= 1)
                {
                    var bit = (buffer[index] & mask) != 0;
                    var msb = (crc & 0x8000) != 0;
                    crc = (ushort)((crc << 1) | (bit ? 1 : 0));
                    if (msb)
                    {
                        crc ^= 0x1021;
                    }
                }
            }

            if (!isLittleEndian)
            {
                crc = (ushort)((crc >> 8) | (crc << 8));
            }

            return crc;
        }

        public static void GenerateAndFillCrc(byte[] source, bool isLittleEndian)
        {
            // The last two bytes hold the CRC, and at least one byte must precede them.
            if (source.Length < 3)
            {
                throw new Exception("Invalid CRC");
            }

            source[source.Length - 2] = 0;
            source[source.Length - 1] = 0;

            ushort crc = CRCGet(source, isLittleEndian);

            source[source.Length - 2] = (byte)(crc >> 8);
            source[source.Length - 1] = (byte)(crc >> 0);
        }
    }
}
