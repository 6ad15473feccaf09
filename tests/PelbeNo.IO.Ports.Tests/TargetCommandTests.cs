/*
 * Checks the RS485 target ServerPing. Its bytes are STX 0x02, an ASCII body, a four-digit hex
 * byte-sum checksum and ETX 0x03. A ping to the all-F address does not wait for a reply.
 */
using System.Linq;
using System.Text;
using PelbeNo.IO.Ports.RS485.Target.Commands;
using Xunit;

namespace PelbeNo.IO.Ports.Tests
{
    public class TargetCommandTests
    {
        [Fact]
        public void PingIsFramedWithAddressesLengthAndChecksum()
        {
            // Target address 1234567 and ping count 3.
            var bytes = new ServerPing("1234567", 3).ToByteArray();

            // Ping is code 16, sent as the ASCII hex "10", then the count "03": four data bytes.
            var body = Encoding.ASCII.GetBytes("1234567" + "CCMCCM1" + "04" + "1003");
            // The checksum sums the ASCII codes of the body and writes the total as four uppercase
            // hex digits.
            var checksum = Encoding.ASCII.GetBytes(body.Aggregate(0, (sum, b) => sum + b).ToString("X4"));
            Assert.Equal(new byte[] { 0x02 }.Concat(body).Concat(checksum).Concat(new byte[] { 0x03 }), bytes);
        }

        [Fact]
        public void BroadcastWaitsForNoReply()
        {
            Assert.True(new ServerPing("1234567", 3).IsResponseRequired);
            // The all-F address gets no response, so none is awaited.
            Assert.False(new ServerPing("FFFFFFF", 3).IsResponseRequired);
        }
    }
}
