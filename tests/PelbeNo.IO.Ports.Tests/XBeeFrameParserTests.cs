/*
 * Feeds XBeeFrameParser byte chunks and collects the frames it raises. It checks that a receive
 * frame split over two reads is rebuilt and decoded, and that a frame with a wrong checksum is
 * dropped without losing the frame after it.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace PelbeNo.IO.Ports.Tests
{
    public class XBeeFrameParserTests
    {
        // A 64-bit-address receive frame (API id 0x80): source 0013A20040A1B2C3, RSSI 0x28,
        // options 0, payload 01 02 03.
        private static readonly byte[] FrameData =
            { 0x80, 0x00, 0x13, 0xA2, 0x00, 0x40, 0xA1, 0xB2, 0xC3, 0x28, 0x00, 0x01, 0x02, 0x03 };

        /// <summary>
        /// Builds the start byte 0x7E, a two-byte length whose high byte is 0 because the data is
        /// 14 bytes, the data, and the checksum; checksumOffset is added to the checksum to make it
        /// wrong.
        /// </summary>
        private static byte[] Frame(byte checksumOffset = 0)
        {
            var frame = new List<byte> { 0x7E, 0x00, (byte)FrameData.Length };
            frame.AddRange(FrameData);
            // XBee checksum: 0xFF minus the data sum. The byte cast keeps the low eight bits,
            // which equals 0xFF minus the sum's low byte.
            frame.Add((byte)(0xFF - FrameData.Aggregate(0, (sum, b) => sum + b) + checksumOffset));
            return frame.ToArray();
        }

        /// <summary>
        /// All chunks go through one parser in order, so its state carries across reads.
        /// </summary>
        private static List<BaseRxXBeeFrame> Parse(params byte[][] chunks)
        {
            var parser = new XBeeFrameParser();
            var frames = new List<BaseRxXBeeFrame>();
            parser.XBeeFrameReceived += (s, e) => frames.Add(e.BaseRxXBeeFrame);
            foreach (var chunk in chunks)
            {
                parser.Read(chunk);
            }

            return frames;
        }

        [Fact]
        public void FrameSplitAcrossReadsIsParsed()
        {
            var frame = Frame();
            // A stray 0x55 comes before the start byte, and the cut after five frame bytes falls
            // just after the first address byte.
            var frames = Parse(new byte[] { 0x55 }.Concat(frame.Take(5)).ToArray(), frame.Skip(5).ToArray());

            var rx = Assert.IsType<RxXBeeFrame64BitAddress>(Assert.Single(frames));
            Assert.Equal("0013A20040A1B2C3", rx.Source);
            Assert.Equal(0x28, rx.ReturnSingalStrengthIndicator);
            Assert.Equal(new byte[] { 1, 2, 3 }, rx.Payload);
        }

        [Fact]
        public void BadChecksumIsRefusedAndTheNextFrameStillParsed()
        {
            // Frame(1) carries a checksum one too high.
            var frames = Parse(Frame(1), Frame());

            Assert.Single(frames);
        }
    }
}
