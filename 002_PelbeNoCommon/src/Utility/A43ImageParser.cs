/*
 * Loads an Intel HEX file into a 128 KiB in-memory image and hands it out in 512-byte pages.
 * Factory builds a parser and runs Parse, which reads data records (type 00) into the image at the
 * address formed from the current extended linear address (type 04) plus the record address. Bytes
 * that no record covers keep the 0xFF fill. Malformed lines, checksum errors or addresses beyond
 * the image make Factory return null.
 */
using System;
using System.IO;

namespace PelbeNo.Common.Utility
{
    public class A43ImageParser
    {
        public const int PageSize = 512;
        /// <summary>
        /// 128 * 1024 = 0x20000 bytes, so only extended addresses 0x0000 and 0x10000 leave room for
        /// data.
        /// </summary>
        private readonly byte[] _firmwareImage = new byte[128 * 1024];

        public A43ImageParser()
        {
            for (int i = 0; i < _firmwareImage.Length - 1; i++)

            {
                _firmwareImage[i] = 0xff;
            }
        }

        /// <summary>
        /// Opening the file happens outside Parse's try block, so a missing or locked file throws
        /// instead of returning null.
        /// </summary>
        public static A43ImageParser Factory(string fullFilePath)
        {
            A43ImageParser parser = new A43ImageParser();
            bool wasParsedSuccessfully = parser.Parse(fullFilePath);

            return wasParsedSuccessfully ? parser : null;
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the image. startingAddress + 512 must not
        /// exceed the image length, or an IndexOutOfRangeException is thrown.
        /// </summary>
        public byte[] GetPage(uint startingAddress)
        {
            var copy = new byte[PageSize];
            for (int i = 0; i < PageSize; i++)
            {
                copy[i] = _firmwareImage[startingAddress + i];
            }

            return copy;
        }

        private bool Parse(string fullFilePath)
        {
            bool isOkay = true;
            FileStream fs = new FileStream(fullFilePath, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            uint extendedAddress = 0;
            try
            {
                while (!sr.EndOfStream)
                {
                    string currentLine = sr.ReadLine();

                    // An empty line reaches currentLine[0] and throws, which the catch turns into
                    // a failed parse.
                    if (currentLine == null || currentLine[0] != ':')
                    {
                        throw new Exception("Mailformed");
                    }

                    // A well-formed record is ':' plus pairs of hex digits, so its length is
                    // always odd.
                    if ((currentLine.Length & 1) == 0)
                    {
                        throw new Exception("Mailformed");
                    }

                    int convertedLength = (currentLine.Length - 1) / 2;
                    byte[] convertedLine = new byte[convertedLength];
                    for (int i = 0; i < convertedLength; i++)
                    {
                        convertedLine[i] = byte.Parse(currentLine.Substring(1 + (i * 2), 2),
                            System.Globalization.NumberStyles.HexNumber);
                    }

                    int byteCount = convertedLine[0];
                    uint address = convertedLine[1];

                    address = address << 8;
                    address |= convertedLine[2];

                    int recordType = convertedLine[3];
                    // The checksum is taken from the position after byteCount data bytes. The sum
                    // below covers every byte except the last, which is the same byte when the
                    // line has exactly the declared length.
                    int suppliedChecksum = convertedLine[4 + byteCount];

                    int checksumCount = convertedLength - 1;
                    byte calculatedChecksum = 0;
                    for (int i = 0; i < checksumCount; i++)
                    {
                        calculatedChecksum += convertedLine[i];
                    }

                    // Two's complement of the byte sum. For example, 02 00 00 04 00 01 sums to
                    // 0x07, ~0x07 = 0xF8, and + 1 = 0xF9.
                    calculatedChecksum = (byte)(((byte)~calculatedChecksum) + 1);
                    if (calculatedChecksum != suppliedChecksum)
                    {
                        throw new Exception("bad checksum");
                    }

                    // Other record types, such as end-of-file (01), are ignored, and reading
                    // continues to the end of the stream.
                    switch (recordType)
                    {
                        case 0x00:
                            uint localAddress = extendedAddress + address;
                            for (int i = 0; i < byteCount; i++)
                            {
                                _firmwareImage[localAddress + i] = convertedLine[4 + i];
                            }

                            break;

                        case 0x04:
                            // Record 02 00 00 04 00 01 F9 sets extendedAddress to 0x0001 << 16 =
                            // 0x10000, so a following data record at 0x0100 lands at 0x10100.
                            extendedAddress = (((uint)convertedLine[4] << 8) | convertedLine[5]) << 16;
                            break;
                    }
                }
            }
            catch
            {
                isOkay = false;
            }

            try
            {
                fs.Close();
            }
            catch
            {
            }

            return isOkay;
        }

    }
}
