/*
 * Builds the ServerFirmwareVerifyRequest hail command. Its payload is only the firmware session id
 * byte, which is set at construction and kept in a public field.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerFirmwareVerifyRequest : ZigbeeHailCommand
    {
        public byte m_session_id;


        public ServerFirmwareVerifyRequest(string destinationAddress, byte session_id)
            : base(HailCommandType.ServerFirmwareVerifyRequest, HailPacketFlags.None, destinationAddress)
        {
            m_session_id = session_id;
        }

        protected override byte[] GetHailData()
        {
            return new List<byte>() { m_session_id }.ToArray();
        }
    }
}
