/*
 * Builds a ping command whose payload is only the ping count. The address-only constructor leaves
 * PingCount at 0, and because PingCount is private it cannot be set afterwards, so a non-zero
 * count must be passed to the two-argument constructor.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerPing : ZigbeeHailCommand
    {
        public ServerPing(string address, short pingCount) : this(address)
        {
            PingCount = pingCount;
        }

        public ServerPing(string destinationAddress) : base(HailCommandType.ServerPing, HailPacketFlags.None, destinationAddress)
        {
        }

        private short PingCount { get; set; }

        protected override byte[] GetHailData()
        {
            var returnValue = new List<byte>();
            returnValue.AddRange(PingCount.GetBytes());

            return returnValue.ToArray();
        }
    }
}
