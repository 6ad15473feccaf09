/*
 * Builds the ServerFirmwareAnnounce hail payload. The payload is one byte for the image type, one
 * for the session id, and then the MD5 bytes at their given length.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerFirmwareAnnounce : ZigbeeHailCommand
    {
        public Firmware_Image_Type m_firmware_image_type;
        public byte m_session_id;
        public byte[] m_image_MD5;

        public ServerFirmwareAnnounce(string destinationAddress, Firmware_Image_Type image_type, byte session_id, byte[] image_MD5)
            : base(HailCommandType.ServerFirmwareAnnounce, HailPacketFlags.None, destinationAddress)
        {
            m_firmware_image_type = image_type;
            m_session_id = session_id;
            m_image_MD5 = image_MD5;
        }

        protected override byte[] GetHailData()
        {
            // The image type enum is narrowed to a byte, so only its low 8 bits are sent.
            var buffer = new List<byte>() { (byte)m_firmware_image_type, m_session_id };
            // A null m_image_MD5 makes AddRange throw when the payload is built.
            buffer.AddRange(m_image_MD5);

            return buffer.ToArray();
        }
    }
}
