/*
 * Collects one XBee API frame as it is read byte by byte. The caller feeds length bytes until
 * IsLengthBufferFull, then data bytes until IsDataBufferFull. Length is decoded from the length
 * bytes, and the first data byte is the API identifier. GetChecksum runs over the start byte, the
 * length bytes and the data bytes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelbeNo;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.IO.Ports.Zigbee.Utility;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports
{
	public class XBeeFrame
    {
        private readonly List<byte> _dataBytes = new List<byte>();
        private readonly List<byte> _lengthBytes = new List<byte>();

        public const byte StartByte = 0x7E;
        private const int AmountLengthBytes = 2;

        /// <summary>
        /// Until a length byte arrives Length is 0, so this is already true and AddDataByte throws.
        /// </summary>
        public bool IsDataBufferFull => _dataBytes.Count >= Length;

        /// <summary>
        /// True once two length bytes are stored.
        /// </summary>
        public bool IsLengthBufferFull => _lengthBytes.Count > 1;

        public ushort Length
        {
            get
            {
                if (!_lengthBytes.Any()) return 0;
                // Decoding is done by the ToInt16 extension starting at index 0, and the result is
                // cast to ushort.
                return (ushort)_lengthBytes.ToInt16(0);
            }
        }

        private IEnumerable<byte> MessageBytes
        {
            get
            {
                yield return StartByte;
                foreach (var b in _lengthBytes) yield return b;
                foreach (var b in _dataBytes) yield return b;
            }
        }

        public void AddDataByte(byte b)
        {
            // Rejects a byte once the count reaches Length, so a frame of length 3 holds exactly
            // three data bytes.
            if (_dataBytes.Count >= Length)
            {
                throw new IoPortsException("DATA BUFFER FULL");
            }

            _dataBytes.Add(b);
        }

        public IEnumerable<byte> DataBytes => _dataBytes;

        public void AddLengthByte(byte b)
        {
            if (_lengthBytes.Count > AmountLengthBytes)
            {
                throw new IoPortsException("CANNOT HAVE MORE THAN TWO LENGTH BYTES");
            }

            _lengthBytes.Add(b);
        }

        /// <summary>
        /// The array passed starts with StartByte, then the length bytes, then the data bytes; no
        /// received checksum byte is stored in this class, so none is part of it.
        /// </summary>
        public byte GetChecksum()
        {
            var bytes = MessageBytes.ToArray();
            var checksum = CommandUtility.GetZigbeeChecksum(bytes);
            return checksum;
        }

        /// <summary>
        /// FirstOrDefault returns 0 when no data byte has been added yet.
        /// </summary>
        public byte ApiId => _dataBytes.FirstOrDefault();

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"{System.BitConverter.ToString(_dataBytes.ToArray())}");
            sb.AppendLine($"ApiId: {ApiId} Length: {Length}");
            return sb.ToString();
        }
    }
}
