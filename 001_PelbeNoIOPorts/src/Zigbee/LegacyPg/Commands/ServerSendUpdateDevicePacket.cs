/*
 * Builds one firmware update packet whose payload is, in order, the base command bytes, the 16-bit
 * packet id, the 64 data bytes and a 32-bit CRC that the caller supplies.
 */
using PelbeNo.IO.Ports.Zigbee.LegacyPg.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.LegacyPg.Commands
{
    public class ServerSendUpdateDevicePacket : ZigbeeOldCommand
    {
        public ServerSendUpdateDevicePacket(short packetId, byte[] data, uint crc, ISerialPortCommunicator communicator)
            : base((byte) PgCommandType.ServerSendUpdateDevicePacket, "000000000000FFFF", communicator)
        {
            // Any other length throws at construction, so the caller must size every chunk,
            // including the last one, to exactly 64 bytes; a null array throws on the Length
            // access.
            if (data.Length != 64)
            {
                throw new Exception("Legacy PG guns must contain 64 byte data updates");
            }
            PacketId = packetId;
            // The array reference is kept and not copied, so changing the array before GetData
            // runs changes what is sent.
            Data = data;
            Crc = crc;
        }

        private short PacketId { get; set; }
        private byte[] Data { get; set; }
        private uint Crc { get; set; }

        protected override byte[] GetData()
        {
            var bytes = base.GetData().ToList();
            bytes.AddRange(EndianBitExtensions.GetBytes(PacketId));
            bytes.AddRange(Data);
            bytes.AddRange(EndianBitExtensions.GetBytes(Crc));
            return bytes.ToArray();
        }
    }
}
