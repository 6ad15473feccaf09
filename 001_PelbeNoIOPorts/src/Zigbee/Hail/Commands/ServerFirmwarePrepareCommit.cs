/*
 * Builds the ServerFirmwarePrepareCommit hail command. Its payload is only the firmware session id
 * byte, which is given at construction and kept in a public field.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerFirmwarePrepareCommit : ZigbeeHailCommand
    {
        public byte m_session_id;

        public ServerFirmwarePrepareCommit(string destinationAddress, byte session_id)
            : base(HailCommandType.ServerFirmwarePrepareCommit, HailPacketFlags.None, destinationAddress)
        {
            m_session_id = session_id;
        }

        protected override byte[] GetHailData()
        {
            return new List<byte>() { m_session_id }.ToArray();
        }
    }
}
