/*
 * Packs one flash segment into four bytes, most significant bits first. The location flag supplies
 * 12 bits, the duration 10 bits, the start intensity 5 bits and the end intensity 5 bits.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class FlashSegmentData
    {
        public const ushort MaxDuration = 1023;
        public const byte MaxIntensity = 31;

        private ushort FlagValue { get { return (ushort)LocationFlag; } }

        public ushort Duration50MsTicks { get; set; }

        public byte EndIntensity { get; set; }

        public FlashSegmentDataLocationFlag LocationFlag { get; set; }

        public byte StartIntensity { get; set; }

        /// <summary>
        /// MaxDuration and MaxIntensity are not checked here; masking and casts silently drop bits
        /// above each field's width. For example, Duration 1023, start 31, end 31 and flag 0 give
        /// 00 0F FF FF.
        /// </summary>
        public byte[] GetBytes()
        {
            List<byte> list = new List<byte>();
            var value = (byte)(FlagValue >> 4);
            list.Add(value);
            value = (byte)(FlagValue << 4);
            value |= (byte)((Duration50MsTicks >> 6) & 0x0F);
            list.Add(value);
            value = (byte)((Duration50MsTicks << 2) & 0xFC);
            value |= (byte)((StartIntensity >> 3) & 0x03);
            list.Add(value);
            value = (byte)(StartIntensity << 5 & 0xE0);
            value |= (byte)(EndIntensity & 0x1F);
            list.Add(value);
            return list.ToArray();
        }
    }
}
