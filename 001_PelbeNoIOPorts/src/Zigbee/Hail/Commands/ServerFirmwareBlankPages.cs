/*
 * Builds the ServerFirmwareBlankPages hail payload, which names a range of pages plus a CRC32 over
 * that range. The constructor computes the CRC once from the first and last page values.
 * GetHailData then writes the session id byte, both page values and that stored CRC.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerFirmwareBlankPages : ZigbeeHailCommand
    {
        public byte m_firmware_session_id;
        public uint m_first_blank_page;
        public uint m_last_blank_page;
        public uint m_CRC;

        public ServerFirmwareBlankPages(string destinationAddress, byte firwmare_session_id, uint first_blank_page, uint last_blank_page)
            : base(HailCommandType.ServerFirmwareBlankPages, HailPacketFlags.None, destinationAddress)
        {
            m_firmware_session_id = firwmare_session_id;
            m_first_blank_page = first_blank_page;
            m_last_blank_page = last_blank_page;

            // The CRC covers only the two page values in this byte order; the session id is not
            // part of it.
            var buffer = new List<byte>();
            buffer.AddRange(m_first_blank_page.GetBytes());
            buffer.AddRange(m_last_blank_page.GetBytes());
            // m_CRC is set only here; the page fields are public, so changing them later leaves
            // the CRC describing the old range.
            m_CRC = Crc32.CRCGet(buffer.ToArray());
        }

        protected override byte[] GetHailData()
        {
            var buffer = new List<byte>() { m_firmware_session_id };
            buffer.AddRange(m_first_blank_page.GetBytes());
            buffer.AddRange(m_last_blank_page.GetBytes());
            buffer.AddRange(m_CRC.GetBytes());

            return buffer.ToArray();
        }

    }
}
