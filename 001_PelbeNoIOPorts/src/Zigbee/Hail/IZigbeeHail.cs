/*
 * Packet header fields; only Flag can be set, and both byte numbers are read-only.
 */
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public interface IZigbeeHail
    {
        HailPacketFlags Flag { get; set; }
        byte PacketNumber { get; }
        byte AcknowledgmentNumber { get; }
    }
}
