/*
 * Builds a general server request for one device. The constructor stores the packet number to ask
 * for and a parameter. GetHailData writes them as the payload for the ServerRequestGeneral command
 * type, packet number first.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerRequestGeneral : ZigbeeHailCommand
    {
        private ushort PacketToReqeust;
        private ushort Parameter;

        /// <summary>
        /// No acknowledgment flag is passed, so this request is built with HailPacketFlags.None.
        /// </summary>
        public ServerRequestGeneral(string destinationAddress, ushort packet_to_request, ushort parameter) : base(HailCommandType.ServerRequestGeneral, HailPacketFlags.None, destinationAddress)
        {
            PacketToReqeust = packet_to_request;
            Parameter = parameter;
        }

        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(PacketToReqeust.GetBytes());
            bytes.AddRange(Parameter.GetBytes());
            return bytes.ToArray();
        }
    }
}
