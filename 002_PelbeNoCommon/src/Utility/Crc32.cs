using System;

namespace PelbeNo.Common.Utility
{
    public class Crc32
    {
        /***************************************************************************
         * int32u CRCGet (int8u *bfr, int32u siz)                                  *
         *                                                                         *
         * Returns the CRC32 value of the data found in the *bfr pointer of size   *
         * siz.                                                                    *
         ***************************************************************************/
        public static uint CRCGet(byte[] buffer)
        {
            return CRCGet(buffer, false);
        }

        /// <summary>
        /// Bits enter most significant first, starting from 0xFFFFFFFF, with no reflection and no
        /// final inversion. Producer and checker must both use this routine. An empty buffer gives
        /// 0xFFFFFFFF.
        /// </summary>
        public static uint CRCGet(byte[] buffer, bool isLittleEndian)
        {
            int bufferLength = buffer.Length;

            byte mask = 0x80;
            int index = 0;
            uint crc = 0xFFFFFFFF;

            while (index < bufferLength)
            {
                // Mask a single bit
                bool bit = (buffer[index] & mask) != 0x0;

                // Shift the mask over
                mask >>= 1;

                //If the mask is empty, move the bfr pointer along and
                //reset the mask
                if (mask == 0)
                {
                    mask = 0x80;
                    index++;
                }

                // If the crc's MSB is 1
                if ((crc & 0x80000000) != 0x0)
                {
                    // Shift the crc by 1
                    crc <<= 0x1;

                    // If the tested bit is 1, make
                    // the crc's LSB 1
                    if (bit)
                    {
                        crc |= 0x1;
                    }

                    // Xor the crc with the 32-bit
                    // generator polynomial
                    crc ^= 0x04C11DB7;
                }
                else
                {
                    // Shift the crc by 1
                    crc <<= 0x1;

                    // If the tested bit is 1, then set the
                    // crc's LSB to one
                    if (bit)
                    {
                        crc |= 0x1;
                    }
                }
            }

            // Example: a register of 0x11223344 is returned as 0x44332211 when isLittleEndian is
            // false. GenerateAndFillCrc writes high byte first, so the stored bytes become 44 33
            // 22 11.
            if (!isLittleEndian)
            {
                crc = SwapEndian(crc);
            }

            return crc;
        }

        public static void GenerateAndFillCrc(byte[] source, bool isLittleEndian)
        {
            // The last four bytes hold the CRC, and at least one byte must precede them.
            if (source.Length < 5)
            {
                throw new Exception("Invalid CRC");
            }

            //Zero out the current CRC
            source[source.Length - 4] = 0;
            // The CRC covers the whole buffer with these four bytes zeroed. A checker must zero
            // them the same way before recomputing.
            source[source.Length - 3] = 0;
            source[source.Length - 2] = 0;
            source[source.Length - 1] = 0;

            //Calculate CRC
            uint crc = CRCGet(source, isLittleEndian);

            //Place CRC into source at the correct location
            source[source.Length - 4] = (byte)(crc >> 24);
            source[source.Length - 3] = (byte)(crc >> 16);
            source[source.Length - 2] = (byte)(crc >> 8);
            source[source.Length - 1] = (byte)(crc >> 0);
        }

        /// <summary>
        /// Reverses byte order, e.g. 0x11223344 becomes 0x44332211.
        /// </summary>
        private static uint SwapEndian(uint value)
        {
            // swap adjacent 16-bit blocks
            value = (value >> 16) | (value << 16);

            // swap adjacent 8-bit blocks
            return ((value & 0xFF00FF00) >> 8) | ((value & 0x00FF00FF) << 8);
        }
    }
}
