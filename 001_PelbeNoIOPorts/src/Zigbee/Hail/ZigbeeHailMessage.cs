/*
 * Base for decoded hail packets. The constructor reads the header: flag at index 2, packet number
 * at 3 and acknowledgement number at 4. It then slices out the payload between the header and the
 * trailing four-byte CRC, and sends an acknowledgement at once when the flag asks for one.
 * Equality and hashing use only type, packet number and acknowledgement number, which is what
 * duplicate detection relies on. The static ValidateMessageIntegrity checks a raw byte list's CRC.
 * Subclasses supply PublishMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public abstract class ZigbeeHailMessage : ZigbeeMessage, IZigbeeHail, IEquatable<ZigbeeHailMessage>
    {
        #region Protected Members
        protected IEventHub EventHub;

        /// <summary>
        /// Equals PacketDataStartingPosition plus HailCrcLength: 5 header bytes plus 4 CRC bytes.
        /// </summary>
        protected const int PacketBytesBesidesPayload = 9;
        protected const int PacketDataStartingPosition = 5;
        protected const int HailCrcLength = 4;
        #endregion

        #region Private
        //Constants
        private const int AcknowledgmentNumberDataPosition = 4;
        private const int FlagDataPosition = 2;
        private const int PacketNumberDataPosition = 3;
        #endregion

        #region Abstract Methods
        public abstract void PublishMessage();
        #endregion

        #region Constructor
        protected ZigbeeHailMessage(HailMessageType type, string sourceAddress, List<byte> data) :
            base(sourceAddress, data)
        {
            EventHub = Container.GetObject<IEventHub>();

            Type = type;

            Flag = (HailPacketFlags)data[FlagDataPosition];

            PacketNumber = data[PacketNumberDataPosition];
            AcknowledgmentNumber = data[AcknowledgmentNumberDataPosition];

            // With 20 bytes it skips 5 and takes 20 - 4 - 5 = 11, so the payload is indexes 5 to
            // 15 and the CRC at 16 to 19 is left out.
            PacketHailData = Data.Skip(PacketDataStartingPosition).Take(data.Count - HailCrcLength - PacketDataStartingPosition).ToList();

            // Sent during construction, before any duplicate check, so a repeated packet is
            // acknowledged again.
            if (RequiresAcknowledgement)
                new ServerAcknowledge(sourceAddress, PacketNumber).Send();
        }
        #endregion

        #region Public Methods

        #region Equatable
        public bool Equals(ZigbeeHailMessage other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Source address and payload are not compared.
            return Type == other.Type &&
                   PacketNumber == other.PacketNumber &&
                   AcknowledgmentNumber == other.AcknowledgmentNumber;
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((ZigbeeHailMessage)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiplication wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                var hashCode = (int)Type;
                hashCode = (hashCode * 397) ^ PacketNumber.GetHashCode();
                hashCode = (hashCode * 397) ^ AcknowledgmentNumber.GetHashCode();
                return hashCode;
            }
        }
        #endregion
        #endregion

        // Structure
        #region Properties
        public byte AcknowledgmentNumber { get; }
        public bool ContainsAcknowledgement => Flag.HasFlag(HailPacketFlags.ContainsAcknowledgment);
        public HailPacketFlags Flag { get; set; }
        public short Id => (short)Type;
        public byte PacketNumber { get; }
        public bool RequiresAcknowledgement => Flag.HasFlag(HailPacketFlags.RequiresAcknowledgment);
        public HailMessageType Type { get; }
        #endregion

        #region Header Properties
        public List<byte> PacketHailData { get; }
        #endregion

        #region Protected Methods
        public static bool ValidateMessageIntegrity(List<byte> data)
        {
            // Four bytes or fewer cannot hold a CRC plus any data.
            if (data.Count <= HailCrcLength) return false;

            var dataWithCrcPosition = data.Count - 4;

            //Include empty data in crc while ignoring actual crc data.
            var crcData = data.Take(dataWithCrcPosition).ToList();
            // The CRC is computed with the CRC field zeroed, so 12 bytes become the first 8 bytes
            // plus 4 zeros.
            crcData.AddRange(new byte[HailCrcLength]);

            var crc = Crc32.CRCGet(crcData.ToArray());
            // The last four bytes are reversed before ToUInt32 reads them from index 0.
            var givenCrc = data.Skip(dataWithCrcPosition).Reverse().ToUInt32(0);

            return crc == givenCrc;
        }
        #endregion
    }
}
