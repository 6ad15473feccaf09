using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using Xunit;

namespace PelbeNo.IO.Ports.Tests
{
    public class ZigbeeHailTests
    {
        private const string Address = "0013A20040A1B2C3";

        public ZigbeeHailTests()
        {
            Container.SetObject(new EventHub());
        }

        /// <summary>
        /// The Hail packet of a transmit frame, put into the receive frame a device would send:
        /// API id 0x80, source address, RSSI, options, packet, XBee checksum.
        /// </summary>
        private static byte[] AsReceivedFrom(string address, byte[] transmitFrame)
        {
            var hailPacket = transmitFrame.Skip(14).Take(transmitFrame.Length - 15);
            var frame = new List<byte> { 0x7E, transmitFrame[1], transmitFrame[2], 0x80 };
            frame.AddRange(Enumerable.Range(0, 8).Select(i => System.Convert.ToByte(address.Substring(i * 2, 2), 16)));
            frame.Add(0x28);
            frame.Add(0x00);
            frame.AddRange(hailPacket);
            frame.Add((byte)(0xFF - frame.Skip(3).Aggregate(0, (sum, b) => sum + b)));
            return frame.ToArray();
        }

        [Fact]
        public void PingIsEncodedAndTheDevicePingDecoded()
        {
            var transmitFrame = new ServerPing(Address, 0).ToByteArray();

            // Start byte, length, transmit API id 0, frame id, destination, option.
            Assert.Equal(0x7E, transmitFrame[0]);
            Assert.Equal(transmitFrame.Length - 4, (transmitFrame[1] << 8) + transmitFrame[2]);
            Assert.Equal(0x00, transmitFrame[3]);
            Assert.Equal(new byte[] { 0x00, 0x13, 0xA2, 0x00, 0x40, 0xA1, 0xB2, 0xC3 }, transmitFrame.Skip(5).Take(8));
            // Hail header: type 13 as two bytes, then flags.
            Assert.Equal(new byte[] { 0x00, 13, 0x00 }, transmitFrame.Skip(14).Take(3));

            var messages = new ZigbeeHailMessageFactory().ProcessData(AsReceivedFrom(Address, transmitFrame)).ToList();

            var ping = Assert.IsType<ClientPing>(Assert.Single(messages));
            Assert.Equal(Address, ping.SourceAddress);
            Assert.Equal(0, ping.PingCount);
        }

        [Fact]
        public void PacketWithABadCrcIsNotDecoded()
        {
            var frame = AsReceivedFrom(Address, new ServerPing(Address, 0).ToByteArray());
            // Change the ping count and fix up the XBee checksum, so only the Hail CRC is wrong.
            frame[frame.Length - 7] ^= 0x01;
            frame[frame.Length - 1] = (byte)(0xFF - frame.Skip(3).Take(frame.Length - 4).Aggregate(0, (sum, b) => sum + b));

            Assert.Empty(new ZigbeeHailMessageFactory().ProcessData(frame));
        }
    }
}
