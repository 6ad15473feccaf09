/*
 * Holds one CRC variant: a start byte, a padding length and a routine that fills the CRC into a
 * byte array. The two shared instances pair 2 padding bytes with Crc16 and 4 with Crc32, and both
 * pass true to the fill call.
 */
using System;
using PelbeNo.Common.Utility;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class CrcInfo
    {
        public CrcInfo(byte startByte, int paddingLength, Action<byte[]> fillCrc)
        {
            StartByte = startByte;
            PaddingLength = paddingLength;
            FillCrcAction = fillCrc;
        }

        public byte StartByte { get; private set; }
        public int PaddingLength { get; private set; }
        public Action<byte[]> FillCrcAction { get; private set; }

        public static CrcInfo Crc16Bit = new CrcInfo(0xf7, 2, (x) => Crc16.GenerateAndFillCrc(x, true));
        public static CrcInfo Crc32Bit = new CrcInfo(0x7e, 4, (x) => Crc32.GenerateAndFillCrc(x, true));
    }
}
