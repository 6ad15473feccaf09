/*
 * Incoming Announce message exposing the software version: the major value from data bytes 0–1 and
 * the minor value from bytes 2–3, decoded once at construction.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Infrared.Enums;

namespace PelbeNo.IO.Ports.Infrared.Messages
{
    public class ClientAnnounce : InfraredMessage
    {
        private const int SoftwareVersionMajorStaringIndex = 0;
        private const int SoftwareVersionMinorStartingIndex = 2;

        public ClientAnnounce(byte[] data) : base(InfraredPacketType.Announce, data)
        {
            SoftwareVersionMajor = data.ToUInt16(SoftwareVersionMajorStaringIndex);
            SoftwareVersionMinor = data.ToUInt16(SoftwareVersionMinorStartingIndex);
        }

        public ushort SoftwareVersionMajor { get; private set; }
        public ushort SoftwareVersionMinor { get; private set; }
    }
}
