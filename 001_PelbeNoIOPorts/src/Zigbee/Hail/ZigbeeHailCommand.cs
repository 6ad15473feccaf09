/*
 * Serializes an outgoing hail command as a header, a subclass payload and a CRC. GetData
 * concatenates a five-byte header (two-byte type id, flag byte, packet number, acknowledgment
 * number), the bytes from the abstract GetHailData, and a four-byte CRC32 computed over everything
 * before it. Packet numbers come from one static counter shared by every instance, so each
 * constructed command takes the next number. The three boolean properties read and set single bits
 * of Flag.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using Crc32 = PelbeNo.Common.Utility.Crc32;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public abstract class ZigbeeHailCommand : ZigbeeCommand, IZigbeeHail
    {
        protected const int HailPacketDataMaxSize = 91;

        protected ZigbeeHailCommand(HailCommandType type, HailPacketFlags flag, string destinationAddress, byte acknowledgmentNumber)
            : this(type, flag, destinationAddress)
        {
            AcknowledgmentNumber = acknowledgmentNumber;
        }

        protected ZigbeeHailCommand(HailCommandType type, HailPacketFlags flag, string destinationAddress)
            : base(destinationAddress)
        {
            // The counter is a byte, so it wraps. With the counter at 255 a command gets 255 and
            // the counter becomes 0. The next command first draws 0, rejects it and takes 1,
            // leaving the counter at 2.
            PacketNumber = _currentPacketNumber++;
            if (PacketNumber == 0) // Skip the zero number
                PacketNumber = _currentPacketNumber++;

            Type = type;
            Flag = flag;
        }

        private static byte _currentPacketNumber = 1;

        public HailCommandType Type { get; set; }
        public HailPacketFlags Flag { get; set; }
        public byte PacketNumber { get; set; }
        public byte AcknowledgmentNumber { get; set; }

        public bool RequiresAcknowledgement
        {
            get => Flag.HasFlag(HailPacketFlags.RequiresAcknowledgment);
            set => SetFlag(value, HailPacketFlags.RequiresAcknowledgment);
        }

        public bool ContainsAcknowledgement
        {
            get => Flag.HasFlag(HailPacketFlags.ContainsAcknowledgment);
            set => SetFlag(value, HailPacketFlags.ContainsAcknowledgment);
        }

        public bool StaggerResponse
        {
            get => Flag.HasFlag(HailPacketFlags.StaggerResponse);
            set => SetFlag(value, HailPacketFlags.StaggerResponse);
        }

        /// <summary>
        /// Type's numeric value, emitted as the header's first two bytes.
        /// </summary>
        private short Id { get => (short)Type; }

        protected override byte[] GetData()
        {
            var result = new List<byte>();
            result.AddRange(GetHailPacketHeader());
            result.AddRange(GetHailData());
            // The CRC is computed over the header and payload already in result, so it has to be
            // appended last.
            result.AddRange(GetHailCrc(result));

            return result.ToArray();
        }

        protected abstract byte[] GetHailData();

        private IEnumerable<byte> GetHailPacketHeader()
        {
            var result = new List<byte>();
            result.AddRange(EndianBitExtensions.GetBytes(Id));
            result.Add((byte)Flag);
            result.Add(PacketNumber);
            result.Add(AcknowledgmentNumber);

            return result;
        }

        private IEnumerable<byte> GetHailCrc(IEnumerable<byte> data)
        {
            var zeroCrc32 = new byte[] { 0, 0, 0, 0 };
            var checksumData = new List<byte>();
            checksumData.AddRange(data);
            checksumData.AddRange(zeroCrc32); // The CRC Calculation must include zeroes in place of the CRC 32 bits.
            var crc = Crc32.CRCGet(checksumData.ToArray());

            var result = new List<byte>();
            // The CRC bytes are appended in the reverse of the order EndianBitExtensions.GetBytes
            // returns them.
            result.AddRange(EndianBitExtensions.GetBytes(crc).Reverse());

            return result;
        }

        private void SetFlag(bool value, HailPacketFlags flag)
        {
            if (value)
                Flag |= flag;
            else
                Flag = (HailPacketFlags)((byte)Flag & ~(byte)flag);
        }
    }
}
