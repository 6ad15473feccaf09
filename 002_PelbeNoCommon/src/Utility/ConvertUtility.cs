/*
 * Converts between single bytes or 16-bit values and fixed-width uppercase ASCII hex. Parsing
 * works digit by digit through AsciiHexToByte, shifting each nibble into place. Formatting
 * left-pads the output of ToString("X") with '0' to a fixed width.
 */
namespace PelbeNo.Common.Utility
{
    public static class ConvertUtility
    {
        /// <summary>
        /// Only '0'-'9' and uppercase 'A'-'F' are accepted. Any other byte, including 'a'-'f',
        /// returns false with byteNum 0. Example: 'C' gives 10 + ('C' - 'A') = 12.
        /// </summary>
        public static bool AsciiHexToByte(byte asciiHex, out byte byteNum)
        {
            bool wasConverted = false;

            if (asciiHex >= (byte)'A' && asciiHex <= (byte)'F')
            {
                byteNum = (byte)(10 + asciiHex - 'A');
                wasConverted = true;
            }
            else if (asciiHex >= (byte)'0' && asciiHex <= (byte)'9')
            {
                byteNum = (byte)(asciiHex - '0');
                wasConverted = true;
            }
            else
            {
                byteNum = 0;
            }

            return wasConverted;
        }

        /// <summary>
        /// Reads only the first two bytes and ignores any beyond them. For example, "3F" gives 3
        /// &lt;&lt; 4 = 48, plus 15 = 63. If the second digit is invalid, it returns false, but
        /// uint8 still holds the shifted first nibble.
        /// </summary>
        public static bool AsciiHexToUInt8(byte[] asciiHex, out byte uint8)
        {
            bool wasConverted = false;
            uint8 = 0;
            if (asciiHex.Length >= 2)
            {
                byte byteValue;
                if (AsciiHexToByte(asciiHex[0], out byteValue))
                {
                    uint8 = (byte)(byteValue << 4);
                    if (AsciiHexToByte(asciiHex[1], out byteValue))
                    {
                        uint8 = (byte)(uint8 + byteValue);
                        wasConverted = true;
                    }
                }
            }

            return wasConverted;
        }

        /// <summary>
        /// Same nibble-by-nibble scheme over the first four bytes. For example, "1A2B" gives 0x1000
        /// + 0xA00 + 0x20 + 0xB = 0x1A2B. On failure, uint16 keeps the nibbles parsed so far.
        /// </summary>
        public static bool AsciiHexToUInt16(byte[] asciiHex, out ushort uint16)
        {
            bool wasConverted = false;
            uint16 = 0;
            if (asciiHex.Length >= 4)
            {
                byte byteValue;
                if (AsciiHexToByte(asciiHex[0], out byteValue))
                {
                    uint16 = (ushort)(byteValue << 12);

                    if (AsciiHexToByte(asciiHex[1], out byteValue))
                    {
                        uint16 = (ushort)(uint16 + (byteValue << 8));

                        if (AsciiHexToByte(asciiHex[2], out byteValue))
                        {
                            uint16 = (ushort)(uint16 + (byteValue << 4));

                            if (AsciiHexToByte(asciiHex[3], out byteValue))
                            {
                                uint16 = (ushort)(uint16 + byteValue);
                                wasConverted = true;
                            }
                        }
                    }
                }
            }

            return wasConverted;
        }

        /// <summary>
        /// ToString("X") yields one to four uppercase digits with no padding. Each branch
        /// right-aligns them in the '0'-filled array, so 0x2F becomes "002F".
        /// </summary>
        public static char[] UInt16ToAsciiHex(ushort num)
        {
            char[] output = new char[4] { '0', '0', '0', '0' };
            char[] convertedNumArray = num.ToString("X").ToCharArray();

            if (convertedNumArray.Length == 1)
            {
                output[3] = convertedNumArray[0];
            }
            else if (convertedNumArray.Length == 2)
            {
                output[2] = convertedNumArray[0];
                output[3] = convertedNumArray[1];
            }
            else if (convertedNumArray.Length == 3)
            {
                output[1] = convertedNumArray[0];
                output[2] = convertedNumArray[1];
                output[3] = convertedNumArray[2];
            }
            else if (convertedNumArray.Length == 4)
            {
                output[0] = convertedNumArray[0];
                output[1] = convertedNumArray[1];
                output[2] = convertedNumArray[2];
                output[3] = convertedNumArray[3];
            }

            return output;
        }

        /// <summary>
        /// Two-digit version of the same padding, so 0x0A gives "A" and then "0A".
        /// </summary>
        public static char[] ByteToAsciiHex(byte num)
        {
            char[] output = new char[2] { '0', '0' };
            char[] convertedNumArray = num.ToString("X").ToCharArray();

            if (convertedNumArray.Length == 1)
            {
                output[1] = convertedNumArray[0];
            }
            else if (convertedNumArray.Length == 2)
            {
                output[0] = convertedNumArray[0];
                output[1] = convertedNumArray[1];
            }

            return output;
        }
    }
}
