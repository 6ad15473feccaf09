/*
 * Builds an ID integrity request for one session, with the session id as its whole payload.
 * SessionId is private, so the constructor fixes it, and the single-argument constructor uses a
 * fixed default destination address.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerRequestIdIntegrity : ZigbeeHailCommand
    {
        public ServerRequestIdIntegrity(short sessionId) : this("000000000000FFFF", sessionId)
        {
        }

        public ServerRequestIdIntegrity(string destinationAddress, short sessionId) : base(HailCommandType.ServerRequestIdIntegrity,
            HailPacketFlags.None, destinationAddress)
        {
            SessionId = sessionId;
        }

        private short SessionId { get; set; }

        protected override byte[] GetHailData()
        {
            var returnValue = new List<byte>();
            returnValue.AddRange(SessionId.GetBytes());

            return returnValue.ToArray();
        }
    }
}
