/*
 * Builds the ServerFileAnnounce hail payload from values fixed at construction. The payload is the
 * file type byte, the session id byte, the target address, the file size and then the MD5 bytes,
 * in that order.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerFileAnnounce : ZigbeeHailCommand
    {
        byte m_file_type;
        byte m_session_id;
        uint m_target_address;
        uint m_file_size;
        byte[] m_image_MD5;

        public ServerFileAnnounce(string destinationAddress, byte file_type, byte session_id, uint target_address, uint file_size, byte[] image_MD5)
            : base(HailCommandType.ServerFileAnnounce, HailPacketFlags.None, destinationAddress)
        {
            m_file_type = file_type;
            m_session_id = session_id;
            m_target_address = target_address;
            m_file_size = file_size;
            m_image_MD5 = image_MD5;
        }

        protected override byte[] GetHailData()
        {
            var buffer = new List<byte>() { m_file_type, m_session_id };
            buffer.AddRange(m_target_address.GetBytes());
            buffer.AddRange(m_file_size.GetBytes());
            // The MD5 array is appended at whatever length it has, with no check, and a null array
            // makes List.AddRange throw ArgumentNullException.
            buffer.AddRange(m_image_MD5);

            return buffer.ToArray();
        }
    }
}
