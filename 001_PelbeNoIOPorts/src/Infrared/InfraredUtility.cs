/*
 * Computes the 8-bit checksum as the byte sum modulo 256; e.g. 0x7E + 0x90 = 0x10E wraps to 0x0E.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.IO.Ports.Infrared
{
    public static class InfraredUtility
    {
        public static byte GetCalculatedChecksum(IEnumerable<byte> packetWithoutChecksum)
        {
            return packetWithoutChecksum.Aggregate<byte, byte>(0, (current, x) => (byte)(current + x));
        }
    }
}
