/*
 * Builds the hail that configures a domination bucket's light show: delay and reply times, a flags
 * byte, and a list of color segments, each fading every RGB channel from a start value to an end
 * value over a length in milliseconds. Every constructor ends in the four-argument one, which
 * fills ColorData from one GetColorData preset and turns on Beep when either time is zero; the
 * shorter constructors then override Beep or replace the segment list. GetHailData serializes the
 * times, ConfigFlags, a segment count capped at MaxNumberSegments, and then each segment's own
 * bytes, in that order.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerDominationBucketConfig : ZigbeeHailCommand
    {
        private const ushort DelayTimeDefaultMs = 0;
        private const ushort ReplyTimeDefaultMs = 0;
        /// <summary>
        /// Cap on segments: the Custom preset fills exactly this many, and GetHailData writes at
        /// most this many even when ColorData holds more.
        /// </summary>
        private const int MaxNumberSegments = 10;
        private const int PulseRateMilliseconds = 1000;
        /// <summary>
        /// Length of the single segment used by the solid presets; 30000 fits in the short that
        /// ColorSegmentData takes for SegmentLengthMs.
        /// </summary>
        private const int NoPulseMilliseconds = 30000;

        /// <summary>
        /// Both times default to 0, so this gets ten blank Custom segments and Beep set to true.
        /// </summary>
        public ServerDominationBucketConfig(string destinationAddress)
            : this(destinationAddress, DelayTimeDefaultMs, ReplyTimeDefaultMs)
        {
        }

        /// <summary>
        /// Beep is applied after the chained constructor runs, so passing false clears the beep
        /// that the zero default times turned on.
        /// </summary>
        public ServerDominationBucketConfig(string destinationAddress, DominationBucketColor color, bool beep) : this(destinationAddress, color)
        {
            Beep = beep;
        }

        /// <summary>
        /// Uses zero delay and reply times, so Beep ends up true.
        /// </summary>
        public ServerDominationBucketConfig(string destinationAddress, DominationBucketColor color)
            : this(destinationAddress, DelayTimeDefaultMs, ReplyTimeDefaultMs, color)
        {
        }

        /// <summary>
        /// Shows the first segment of each color at half its length.  Sets the beep flag as given.
        /// </summary>
        /// <param name="destinationAddress"></param>
        /// <param name="colors"></param>
        /// <param name="beep"></param>
        public ServerDominationBucketConfig(string destinationAddress, IEnumerable<DominationBucketColor> colors, bool beep)
            : this(destinationAddress, DominationBucketColor.Off, beep)
        {
            // Drops the single Off segment placed by the chained constructor; Beep keeps the value
            // passed in.
            ColorData.Clear();
            foreach (var color in colors)
            {
                // Only the first segment of each preset is kept, so a pulse contributes just its
                // rising half and Custom or Off contribute one blank segment. An empty colors
                // sequence leaves ColorData empty, and a count of zero is written.
                ColorData.AddRange(GetColorData(color).Take(1));
            }

            foreach (var colorData in ColorData)
            {
                // Halves every kept length with integer division: a pulse's 1000 ms becomes 500, a
                // solid color's 30000 becomes 15000, and a blank segment stays 0.
                colorData.SegmentLengthMs /= 2;
            }
        }

        /// <summary>
        /// Defaults to the Custom preset: ten zeroed segments meant to be edited through ColorData.
        /// </summary>
        public ServerDominationBucketConfig(string destinationAddress, ushort delayTimeMs, ushort replyTimeMs)
            : this(destinationAddress, delayTimeMs, replyTimeMs, DominationBucketColor.Custom)
        {
        }

        public ServerDominationBucketConfig(string destinationAddress, ushort delayTimeMs, ushort replyTimeMs, DominationBucketColor color)
            : base(HailCommandType.ServerDominationBucketConfig, HailPacketFlags.ExpectsPlayerId, destinationAddress)
        {
            DelayTimeMs = delayTimeMs;
            ReplyTimeMs = replyTimeMs;
            // The capacity only sizes the list; it can still grow past ten, and GetHailData trims
            // the excess when writing.
            ColorData = new List<ColorSegmentData>(MaxNumberSegments);
            ColorData.AddRange(GetColorData(color));
            // Beep is only turned on here, never off; with both times nonzero, ConfigFlags keeps
            // its default and Beep reads false unless set later.
            if (DelayTimeMs == 0 || ReplyTimeMs == 0)
            {
                // Automatically Beep
                Beep = true;
            }
        }

        /// <summary>
        /// Delay after signal received until colors light up.  Setting this or ReplyTime to 0 will
        /// beep the domination bucket once, when received.
        /// This is a countdown timer of how long it will take someone assaulting the bucket to shoot it.
        /// </summary>
        public ushort DelayTimeMs { get; set; }

        /// <summary>
        /// The amount of time that the device will wait after acknowledging the hail to reply.
        /// Ignored if it is defaulted.
        /// </summary>
        public ushort ReplyTimeMs { get; set; }

        /// <summary>
        /// Public and replaceable; GetHailData reads its Count and indexes directly, so it must not
        /// be null when the payload is built.
        /// </summary>
        public List<ColorSegmentData> ColorData { get; set; }

        /// <summary>
        /// Written to the packet as one byte; Beep is a single bit of it.
        /// </summary>
        public DominationBucketConfigFlags ConfigFlags { get; set; }
        /// <summary>
        /// Reads and writes only the Beep bit, leaving any other flags as they are.
        /// </summary>
        public bool Beep
        {
            get
            {
                return ConfigFlags.HasFlag(DominationBucketConfigFlags.Beep);
            }
            set
            {
                SetConfigFlag(value, DominationBucketConfigFlags.Beep);
            }
        }

        /// <summary>
        /// Order on the wire: delay, reply, flags byte, segment count, then the segments. Example:
        /// fifteen segments in ColorData give a written count of 10, and only segments 0 to 9 are
        /// sent.
        /// </summary>
        protected override byte[] GetHailData()
        {
            var bytes = new List<byte>();
            bytes.AddRange(DelayTimeMs.GetBytes());
            bytes.AddRange(ReplyTimeMs.GetBytes());
            bytes.Add((byte)ConfigFlags);
            var numColorInstructions = (ushort)Math.Min(ColorData.Count, MaxNumberSegments);
            bytes.AddRange(numColorInstructions.GetBytes());
            for (var i = 0; i < numColorInstructions; i++)
            {
                bytes.AddRange(ColorData[i].GetBytes());
            }

            return bytes.ToArray();
        }

        /// <summary>
        /// Sets or clears one bit of ConfigFlags; clearing masks with the complement of the flag's
        /// byte value so the other bits survive.
        /// </summary>
        private void SetConfigFlag(bool value, DominationBucketConfigFlags flag)
        {
            if (value)
            {
                ConfigFlags = ConfigFlags | flag;
            }
            else
            {
                ConfigFlags = (DominationBucketConfigFlags)((byte)ConfigFlags & ~(byte)flag);
            }
        }

        /// <summary>
        /// Returns a new list on each call, so callers can change the segments freely, as the
        /// colors constructor does when halving. Pulse presets give two segments that fade up and
        /// then back down over PulseRateMilliseconds each; solid presets give one steady segment
        /// lasting NoPulseMilliseconds.
        /// </summary>
        private IEnumerable<ColorSegmentData> GetColorData(DominationBucketColor color)
        {
            var colorData = new List<ColorSegmentData>(MaxNumberSegments);
            switch (color)
            {
                // Ten segments with every channel and the length at zero.
                case DominationBucketColor.Custom:
                    for (var i = 0; i < MaxNumberSegments; i++)
                    {
                        colorData.Add(new ColorSegmentData());
                    }

                    break;
                // One blank segment: every channel and the length are zero.
                case DominationBucketColor.Off:
                    {
                        colorData.Add(new ColorSegmentData());
                    }

                    break;
                case DominationBucketColor.RedPulse:
                    {
                        // Red rises from 50 to 255 over the first 1000 ms, then falls back to 50
                        // over the next.
                        colorData.Add(new ColorSegmentData() { RedStarting = 50, RedEnding = 255, SegmentLengthMs = PulseRateMilliseconds });
                        colorData.Add(new ColorSegmentData() { RedStarting = 255, RedEnding = 50, SegmentLengthMs = PulseRateMilliseconds });
                    }

                    break;
                case DominationBucketColor.GreenPulse:
                    {
                        colorData.Add(new ColorSegmentData() { GreenStarting = 50, GreenEnding = 255, SegmentLengthMs = PulseRateMilliseconds });
                        colorData.Add(new ColorSegmentData() { GreenStarting = 255, GreenEnding = 50, SegmentLengthMs = PulseRateMilliseconds });
                    }

                    break;
                case DominationBucketColor.BluePulse:
                    {
                        colorData.Add(new ColorSegmentData() { BlueStarting = 50, BlueEnding = 255, SegmentLengthMs = PulseRateMilliseconds });
                        colorData.Add(new ColorSegmentData() { BlueStarting = 255, BlueEnding = 50, SegmentLengthMs = PulseRateMilliseconds });
                    }

                    break;
                case DominationBucketColor.YellowPulse:
                    {
                        // Yellow fades red and green together over the same 50 to 255 range.
                        colorData.Add(new ColorSegmentData() { GreenStarting = 50, GreenEnding = 255, RedStarting = 50, RedEnding = 255, SegmentLengthMs = PulseRateMilliseconds });
                        colorData.Add(new ColorSegmentData() { GreenStarting = 255, GreenEnding = 50, RedStarting = 255, RedEnding = 50, SegmentLengthMs = PulseRateMilliseconds });
                    }

                    break;
                case DominationBucketColor.PurplePulse:
                    {
                        // Purple pairs a full-range red fade with a dim blue fade between 10 and
                        // 50.
                        colorData.Add(new ColorSegmentData() { RedStarting = 50, RedEnding = 255, BlueStarting = 10, BlueEnding = 50, SegmentLengthMs = PulseRateMilliseconds });
                        colorData.Add(new ColorSegmentData() { RedStarting = 255, RedEnding = 50, BlueStarting = 50, BlueEnding = 10, SegmentLengthMs = PulseRateMilliseconds });
                    }

                    break;
                case DominationBucketColor.WhitePulse:
                    {
                        colorData.Add(new ColorSegmentData() { RedStarting = 100, RedEnding = 255, GreenStarting = 100, GreenEnding = 255, BlueStarting = 55, BlueEnding = 140, SegmentLengthMs = PulseRateMilliseconds });
                        colorData.Add(new ColorSegmentData() { RedStarting = 255, RedEnding = 100, GreenStarting = 255, GreenEnding = 100, BlueStarting = 140, BlueEnding = 55, SegmentLengthMs = PulseRateMilliseconds });
                    }

                    break;
                case DominationBucketColor.OrangePulse:
                    {
                        colorData.Add(new ColorSegmentData() { RedStarting = 50, RedEnding = 255, GreenStarting = 10, GreenEnding = 50, SegmentLengthMs = PulseRateMilliseconds });
                        colorData.Add(new ColorSegmentData() { RedStarting = 255, RedEnding = 50, GreenStarting = 50, GreenEnding = 10, SegmentLengthMs = PulseRateMilliseconds });
                    }

                    break;
                case DominationBucketColor.GrayPulse:
                    {
                        colorData.Add(new ColorSegmentData() { RedStarting = 1, RedEnding = 15, GreenStarting = 1, GreenEnding = 15, BlueStarting = 1, BlueEnding = 15, SegmentLengthMs = PulseRateMilliseconds });
                        colorData.Add(new ColorSegmentData() { RedStarting = 15, RedEnding = 1, GreenStarting = 15, GreenEnding = 1, BlueStarting = 15, BlueEnding = 1, SegmentLengthMs = PulseRateMilliseconds });
                    }

                    break;
                // Six 125 ms segments, each ramping one channel up and then down in red, green,
                // blue order, for a 750 ms cycle.
                case DominationBucketColor.RedGreenBluePulse:
                    {
                        colorData.Add(new ColorSegmentData() { RedStarting = 0, RedEnding = 255, SegmentLengthMs = 125 });
                        colorData.Add(new ColorSegmentData() { RedStarting = 255, RedEnding = 0, SegmentLengthMs = 125 });
                        colorData.Add(new ColorSegmentData() { GreenStarting = 0, GreenEnding = 255, SegmentLengthMs = 125 });
                        colorData.Add(new ColorSegmentData() { GreenStarting = 255, GreenEnding = 0, SegmentLengthMs = 125 });
                        colorData.Add(new ColorSegmentData() { BlueStarting = 0, BlueEnding = 255, SegmentLengthMs = 125 });
                        colorData.Add(new ColorSegmentData() { BlueStarting = 255, BlueEnding = 0, SegmentLengthMs = 125 });
                    }

                    break;
                // Solid presets use the three-value constructor, which sets start and end to the
                // same value so the color does not fade.
                case DominationBucketColor.White:
                    colorData.Add(new ColorSegmentData(255, 255, 140, NoPulseMilliseconds));
                    break;
                case DominationBucketColor.Red:
                    colorData.Add(new ColorSegmentData(255, 0, 0, NoPulseMilliseconds));
                    break;
                case DominationBucketColor.Green:
                    colorData.Add(new ColorSegmentData(0, 255, 0, NoPulseMilliseconds));
                    break;
                case DominationBucketColor.Blue:
                    colorData.Add(new ColorSegmentData(0, 0, 255, NoPulseMilliseconds));
                    break;
                case DominationBucketColor.Yellow:
                    colorData.Add(new ColorSegmentData(255, 255, 0, NoPulseMilliseconds));
                    break;
                case DominationBucketColor.Purple:
                    colorData.Add(new ColorSegmentData(255, 0, 50, NoPulseMilliseconds));
                    break;
                case DominationBucketColor.Orange:
                    colorData.Add(new ColorSegmentData(255, 50, 0, NoPulseMilliseconds));
                    break;
                case DominationBucketColor.Gray:
                    colorData.Add(new ColorSegmentData(15, 15, 15, NoPulseMilliseconds));
                    break;
                // Any value without a case, including a value not defined in the enum, throws.
                default:
                    throw new ArgumentOutOfRangeException("color");
            }
            return colorData;
        }
    }

        /// <summary>
        /// One timed fade step of the bucket's light, declared at namespace level beside the
        /// command class and built by GetColorData.
        /// </summary>
        public class ColorSegmentData
        {
            public ColorSegmentData()
            {
            }

            /// <summary>
            /// Gives a steady color: each channel's start and end values are equal.
            /// </summary>
            public ColorSegmentData(byte red, byte green, byte blue, short segmentLengthMs)
            {
                this.RedStarting = this.RedEnding = red;
                this.GreenStarting = this.GreenEnding = green;
                this.BlueStarting = this.BlueEnding = blue;
                this.SegmentLengthMs = segmentLengthMs;
            }

            /// <summary>
            /// Zero for a segment made with the parameterless constructor, as are all six channel
            /// values.
            /// </summary>
            public short SegmentLengthMs { get; set; }

            public byte RedStarting { get; set; }
            public byte RedEnding { get; set; }

            public byte GreenStarting { get; set; }
            public byte GreenEnding { get; set; }

            public byte BlueStarting { get; set; }
            public byte BlueEnding { get; set; }

            /// <summary>
            /// Serializes the length first, then red, green and blue, each as a start byte followed
            /// by an end byte; the config command appends these one after another.
            /// </summary>
            public byte[] GetBytes()
            {
                var bytes = new List<byte>();
                bytes.AddRange(SegmentLengthMs.GetBytes());
                bytes.Add(RedStarting);
                bytes.Add(RedEnding);
                bytes.Add(GreenStarting);
                bytes.Add(GreenEnding);
                bytes.Add(BlueStarting);
                bytes.Add(BlueEnding);
                return bytes.ToArray();
            }
        }
}
