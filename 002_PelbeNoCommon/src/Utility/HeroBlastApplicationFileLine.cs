/*
 * Parses one Intel HEX record that has already been converted from hex text to bytes, without the
 * leading ':'. The constructor stores the extended linear address carried over from an earlier
 * type 04 record, validates length and checksum, and records the result in IsValid. It exposes the
 * record type, the data bytes, and the absolute Address. DataAsExtendedAddress turns a type 04
 * record's data into the value to pass to the next line's constructor.
 */
using System.Linq;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Common.Utility
{
    internal class HeroBlastApplicationFileLine
    {
        private const int ByteCountPosition = 0;
        private const int AddressPosition = 1;
        private const int RecordTypePosition = 3;
        private const int DataStartPosition = 4;

        private readonly uint _extendedAddress;
        private uint _localAddress;

        public HeroBlastApplicationFileLine(byte[] lineBytes, uint extendedAddress)
        {
            _extendedAddress = extendedAddress;
            IsValid = ParseLineBytes(lineBytes);
        }

        public byte[] LineBytes { get; private set; }

        /// <summary>
        /// Combines the 16-bit record address with the upper address, for example 0x0100 + 0x10000
        /// = 0x10100.
        /// </summary>
        public uint Address => _localAddress + _extendedAddress;

        public bool IsValid { get; private set; }

        public byte[] Data { get; private set; }

        /// <summary>
        /// For data 00 01, this gives 0x0001 &lt;&lt; 16 = 0x10000. Data of any other length
        /// returns 0.
        /// </summary>
        public uint DataAsExtendedAddress
        {
            get
            {
                if (Data.Length != sizeof(ushort))
                {
                    return 0;
                }

                uint extendedAddress = Data[0];
                extendedAddress <<= 8;
                extendedAddress |= Data[1];
                extendedAddress <<= 16;

                return extendedAddress;
            }
        }

        public byte RecordType { get; private set; }

        /// <summary>
        /// Returns false on empty input or when the bytes are too short. In those cases Data and
        /// RecordType are not set.
        /// </summary>
        private bool ParseLineBytes(byte[] lineBytes)
        {
            LineBytes = lineBytes;

            if (lineBytes.Length == 0)
            {
                return false;
            }

            byte byteCount = lineBytes[ByteCountPosition];

            // byteCount + 5 covers the count, two address bytes, the type, the data and the
            // checksum. For example, 02 00 00 04 00 01 F9 needs 7.
            if (lineBytes.Length < byteCount + 5)
            {
                return false;
            }

            _localAddress = lineBytes.ToUInt16(AddressPosition);
            RecordType = lineBytes[RecordTypePosition];

            Data = lineBytes.Skip(DataStartPosition).Take(byteCount).ToArray();
            // The checksum is read right after the data. The calculated value sums all bytes
            // except the last one in LineBytes.
            byte checksum = lineBytes[DataStartPosition + byteCount];
            byte calculatedChecksum = GetCalculatedChecksum();

            return checksum == calculatedChecksum;
        }

        private byte GetCalculatedChecksum()
        {
            byte calculatedChecksum = 0;

            //Minus one is removed because the last byte is the checksum
            for (int i = 0; i < LineBytes.Length - 1; i++)
            {
                //Add all the bytes of this line, dropping the carry results in the byte being a running sum
                calculatedChecksum += LineBytes[i];
            }

            //Twos compliment is taking the complement and adding one, casting to byte drops the carry.
            calculatedChecksum = (byte)(((byte)~calculatedChecksum) + 1);

            return calculatedChecksum;
        }
    }
}
