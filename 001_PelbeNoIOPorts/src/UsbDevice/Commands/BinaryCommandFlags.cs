using System.Linq;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    ///     Flag byte of a binary command packet.
    /// 0x80 – SentInOrder – Set when need ack, Clear otherwise
    /// 0x40 – contains ACK – Set if an ack from previous comm is following, Clear otherwise
    /// 0x20 – bit2 of num packet
    /// 0x10 – bit1 of num packet
    /// 0x08 – bit0 of num packet
    /// 0x04 – bit2 of num ack
    /// 0x02 – bit1 of num ack
    /// 0x01 – bit0 of num ack
    /// </summary>
    public class BinaryCommandFlags
    {
        private byte _requestAck;
        private byte _containsAck;
        private byte _packetNumber;
        private byte _ackNumber;

        /// <summary>
        /// Splits a raw flag byte into its fields. For example, 0xD3 gives requestAck 1,
        /// containsAck 1, packet 2 and ack 3.
        /// </summary>
        public BinaryCommandFlags(byte flags)
        {
            _requestAck = (byte)((flags & 0x80) >> 7);
            _containsAck = (byte)((flags & 0x40) >> 6);
            _packetNumber = (byte)((flags & 0x38) >> 3);
            _ackNumber = (byte)(flags & 0x07);
        }

        /// <summary>
        /// The numbers are stored without clamping. Values above 7 spill into the higher bits in
        /// AsByte, so callers must pass 0-7.
        /// </summary>
        public BinaryCommandFlags(bool requestAck, bool containsAck, byte packetNumber, byte ackNumber,
            bool useGlobalPacketNumber = false)
        {
            _requestAck = (byte)(requestAck ? 1 : 0);
            _containsAck = (byte)(containsAck ? 1 : 0);
            _packetNumber = packetNumber;
            _ackNumber = ackNumber;
            UseGlobalPacketNumber = useGlobalPacketNumber;
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [request ack].
        ///     Set when need ack, Clear otherwise value
        /// </summary>
        /// <value><c>true</c> if [request ack]; otherwise, <c>false</c>.</value>
        public bool RequestAck
        {
            get { return _requestAck > 0; }
            set { _requestAck = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [contains ack].
        ///     Set if an ack from previous comm is following, Clear otherwise
        /// </summary>
        /// <value><c>true</c> if [contains ack]; otherwise, <c>false</c>.</value>
        public bool ContainsAck
        {
            get { return _containsAck > 0; }
            set { _containsAck = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        ///     Gets or sets the packet number. Max Value 7
        /// </summary>
        /// <value>The packet number.</value>
        public byte PacketNumber
        {
            get { return _packetNumber; }
            // Clamps to 7 instead of wrapping, because only 3 bits are available.
            set { _packetNumber = (value > 7 ? (byte)7 : value); }
        }

        /// <summary>
        ///     Gets or sets the ack number.
        /// </summary>
        /// <value>The ack number.</value>
        public byte AckNumber
        {
            get { return _ackNumber; }
            set { _ackNumber = (value > 7 ? (byte)7 : value); }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether to use global packet number with this command
        /// </summary>
        /// <value><c>true</c> if the global packet number is used; otherwise, <c>false</c>.</value>
        public bool UseGlobalPacketNumber { get; set; }

        /// <summary>
        /// Packs the fields back into the layout described above. For example, (true, false, 5, 1)
        /// gives 0x80 | 0x28 | 0x01, which is 0xA9.
        /// </summary>
        public byte AsByte()
        {
            return (byte)((_requestAck << 7) | (_containsAck << 6) | (_packetNumber << 3) | _ackNumber);
        }

        /// <summary>
        /// A single shared instance that is mutable through its setters. Any change to it affects
        /// every user.
        /// </summary>
        public static BinaryCommandFlags Default = new BinaryCommandFlags(false, false, 0x00, 0x00);
    }
}
