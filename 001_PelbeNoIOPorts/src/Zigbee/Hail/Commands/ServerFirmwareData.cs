/*
 * Builds one ServerFirmwareData hail command, which carries a slice of a 512-byte firmware page.
 * Callers must go through the two factories, which return null on bad input instead of throwing.
 * Segment 0 carries 82 data bytes plus the page CRC, and segments 1 to 5 carry 86 bytes each: 82 +
 * 5 × 86 = 512, so six segments fill one page.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerFirmwareData : ZigbeeHailCommand
    {
        public uint m_address_of_page;
        public uint m_segment_number;
        private byte m_session_id;
        private uint m_CRC;
        private List<byte> m_segment_buffer;

        /// <summary>
        /// Builds the first segment of a page; a null result means the address was not 512-aligned
        /// or the data was not 82 bytes.
        /// </summary>
        public static ServerFirmwareData Segment_0_Factory(string destinationAddress, uint page_address, byte session_id, uint CRC, byte[] segment_data)
        {
            // The mask 0x1ff requires page_address to be a multiple of 512; for example, 0x12400
            // passes and 0x12410 is rejected.
            if ((page_address & 0x1ff) != 0)
                return null;

            if (segment_data.Length != 82)
                return null;

            return new ServerFirmwareData(destinationAddress, page_address, 0, session_id, CRC, segment_data);
        }

        /// <summary>
        /// Builds a later segment; segment_number 0 also passes these checks, and GetHailData then
        /// treats it as segment 0 and writes a zero CRC ahead of the 86 bytes.
        /// </summary>
        public static ServerFirmwareData Segment_n_Factory(string destinationAddress, uint page_address, uint segment_number, byte session_id, byte[] segment_data)
        {
            if ((page_address & 0x1ff) != 0)
                return null;

            if (segment_data.Length != 86)
                return null;

            if (segment_number > 5)
                return null;

            return new ServerFirmwareData(destinationAddress, page_address, segment_number, session_id, 0, segment_data);
        }

        private ServerFirmwareData(string destinationAddress, uint page_address, uint segment_number, byte session_id, uint CRC, byte[] segment_data)
            : base(HailCommandType.ServerFirmwareData, HailPacketFlags.None, destinationAddress)
        {
            m_address_of_page = page_address;
            m_segment_number = segment_number;
            m_session_id = session_id;
            m_CRC = CRC;
            // ToList copies the caller's array, so later changes to segment_data do not affect the
            // payload.
            m_segment_buffer = segment_data.ToList();
        }

        protected override byte[] GetHailData()
        {
            var buffer = new List<byte>();

            // Writes the three high bytes of the address, most significant first; the low byte is
            // always zero because of the alignment check. For example, 0x00012400 is sent as 0x00,
            // 0x01, 0x24.
            buffer.Add((byte)(m_address_of_page >> 24));
            buffer.Add((byte)(m_address_of_page >> 16));
            buffer.Add((byte)(m_address_of_page >> 8));
            buffer.Add((byte)(m_segment_number));
            buffer.Add(m_session_id);
            // Only segment 0 puts the CRC between the header and the data.
            if (m_segment_number == 0)
            {
                buffer.AddRange(m_CRC.GetBytes());
                buffer.AddRange(m_segment_buffer);
            }
            else
            {
                buffer.AddRange(m_segment_buffer);
            }

            return buffer.ToArray();
        }
    }

}
