/*
 * Message 112: a device asks for an update packet, giving a packet id at payload bytes 1–2 and an
 * address at bytes 3–6.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial;

namespace PelbeNo.IO.Ports.Zigbee.LegacyPg.Messages
{
    public class ClientRequestDeviceUpdatePacket : ZigbeeOldMessage
    {
        private const int PacketIdDataPosition = 1;
        private const int StartAddressDataPosition = 3;

        public ClientRequestDeviceUpdatePacket(string sourceAddress, List<byte> data) : base(112, sourceAddress, data)
        {
            // The factory has already checked for at least 7 bytes, which covers both reads.
            PacketId = data.ToInt16(PacketIdDataPosition);
            DestinationAddress = data.ToUInt32(StartAddressDataPosition);
        }

        public short PacketId { get; private set; }

        public uint DestinationAddress { get; private set; }
    }
}
