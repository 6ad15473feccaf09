/*
 * Helpers for building and checking frames: the length field, the hex address bytes and the
 * checksum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Utility
{
    internal static class CommandUtility
    {
        public const short ZigbeeDataLengthByteFluff = 11;
        private const int NonZigbeeChecksumBytes = 3;

        public static byte[] GetZigbeeDataLengthByteArray(IList<byte> instructionData)
        {
            // The 11 extra bytes are the API id, frame id, 8 address bytes and option byte. A
            // 1-byte payload gives 12.
            return ((short)(instructionData.Count + ZigbeeDataLengthByteFluff)).GetBytes();
        }

        /// <summary>
        /// Converts a Hex string to bytes
        /// </summary>
        public static byte[] GetZigbeeAddressByteArray(this string address)
        {
            // Reads two hex characters per byte, so "000000000000FFFF" becomes 8 bytes ending
            // 0xFF, 0xFF.
            var altInt = address.Length;
            var arr = new byte[Convert.ToInt32(altInt / 2)];
            for (var index = 0; index <= altInt - 1; index += 2)
            {
                arr[Convert.ToInt32(index / 2)] = Convert.ToByte(address.Substring(index, 2), 16);
            }
            return arr;
        }

        public static byte GetZigbeeChecksum(IList<byte> message)
        {
            //spot two is the identifier for data length and must be ignored
            var checksumList = new List<byte>(message);
            // Drops the start byte and the two length bytes.
            checksumList.RemoveRange(0, NonZigbeeChecksumBytes);
            // 0xFF minus the sum of the remaining bytes, wrapping at 256. For bytes 0x10 and 0x20
            // the checksum is 0xFF − 0x30 = 0xCF.
            return checksumList.Aggregate<byte, byte>(0xFF, (current, messageByte) => (byte) (current - messageByte));
        }
    }
}
