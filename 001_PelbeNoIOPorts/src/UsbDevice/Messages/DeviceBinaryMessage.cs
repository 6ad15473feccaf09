/*
 * Frames and unframes the device's binary packets. FromBuffer finds the 0xF7 start byte, checks
 * that a complete packet is present, trims it and builds a generic message whose Payload is cut
 * out by GetPayload in the constructor. IsValid runs the same checks without building a message.
 * Derived replies pass their own type and then decode fields from Payload.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System.Collections.Generic;
    using System.Linq;
    using Common.Extensions;
    using Commands;
    using Enums;

    public class DeviceBinaryMessage : DeviceMessage
    {
        #region Inner Classes
        /// <summary>
        /// Byte offsets within a packet: start byte, flags, a 2-byte payload length, a 2-byte type,
        /// then the payload. Size is the overhead added to the payload length to give the full
        /// packet length.
        /// </summary>
        private enum Part
        {
            Start = 0,    // (1 byte)
            Flags = 1,    // (1 byte)
            PayloadLength = 2,    // Minimum value = 0, (2 bytes)
            Type = 4,    // (2 bytes)
            PacketData = 6,    // (PAYLOAD_LENGTH bytes)
            Hash = 6,    // (4 bytes)
            Size = 8,    // Number of port header overhead bytes
        };
        #endregion Inner Classes

        public const byte StartByte = 0xF7;
        private const byte PacketOverhead = (byte)Part.Size;

        public DeviceBinaryMessage(UsbDeviceBinaryMessageType id, string comPort, IEnumerable<byte> data)
            : base((UsbDeviceMessageType)id, comPort, data)
        {
            // Type keeps the id in its binary form, while the base class receives the same number
            // cast to UsbDeviceMessageType.
            Type = id;

            Payload = GetPayload();
        }

        protected IEnumerable<byte> Payload
        {
            get;
            set;
        }
        public UsbDeviceBinaryMessageType Type
        {
            get;
            protected set;
        }

        public BinaryCommandFlags Flags
        {
            get;
            protected set;
        }

        public override bool IsValidAcknowledgement { get { return true; } }

        public static bool IsValid(IEnumerable<byte> buffer)
        {
            var start = buffer.IndexOf(StartByte);
            if (start < 0 || buffer.Count() < start + PacketOverhead)
            {
                return false;
            }
            var message = buffer.Skip(start).ToList();
            var payloadLength = message.Skip((int)Part.PayloadLength).Take(2).ToInt16();

            // Example: a payload length of 12 needs 20 bytes counted from the start byte; extra
            // trailing bytes are allowed.
            if (payloadLength + PacketOverhead > message.Count)
                return false;

            message = message.Take(payloadLength + PacketOverhead).ToList();

            var __ = message.Skip((int)Part.Type).Take(2).ToInt16();

            return true;
        }

        public static DeviceBinaryMessage FromBuffer(IList<byte> buffer, string comPort = null)
        {
            return FromBuffer(buffer.ToArray(), comPort);
        }

        public static DeviceBinaryMessage FromBuffer(byte[] buffer, string comPort = null)
        {
            // Bytes before the first 0xF7 are ignored. A null result means no complete packet is
            // in the buffer yet.
            var start = buffer.IndexOf(StartByte);
            if (start < 0 || buffer.Count() < start + PacketOverhead)
            {
                return null;
            }
            var message = buffer.Skip(start).ToList();
            var flags = message.Skip((int)Part.Flags).First();
            var payloadLength = message.Skip((int)Part.PayloadLength).Take(2).ToInt16();

            if (payloadLength + PacketOverhead > message.Count)
                return null;

            // Bytes past this packet are dropped, so the message data starts at the start byte and
            // ends with the packet.
            message = message.Take(payloadLength + PacketOverhead).ToList();

            var type = message.Skip((int)Part.Type).Take(2).ToInt16();

            // Flags is set by the initializer only after the constructor has already extracted
            // Payload.
            return new DeviceBinaryMessage((UsbDeviceBinaryMessageType)type, comPort, message) { Flags = new BinaryCommandFlags(flags) };
        }

        protected IEnumerable<byte> GetPayload()
        {
            // Treats Data as a packet that begins at the start byte: it reads the length at offset
            // 2 and takes that many bytes from offset 6, or fewer if Data is short.
            var payloadSize = Data.Skip((int)Part.PayloadLength).Take(2).ToInt16();
            return Data.Skip((int)Part.PacketData).Take(payloadSize).ToArray();
        }

        protected virtual DeviceBinaryMessage FromPayload(byte[] payload)
        {
            return null;
        }
    }
}
