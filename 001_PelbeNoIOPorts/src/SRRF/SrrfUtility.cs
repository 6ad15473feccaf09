/*
 * Computes the packet checksum as the byte sum modulo 256, so 0x80 + 0x90 gives 0x10. Empty input
 * gives 0.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.IO.Ports.SRRF
{
	public static class SrrfUtility
	{
		public static byte GetCalculatedChecksum(IEnumerable<byte> packetWithoutChecksum)
		{
			return packetWithoutChecksum.Aggregate((byte)0, (current, x) => (byte)(current + x));
		}
	}
}
