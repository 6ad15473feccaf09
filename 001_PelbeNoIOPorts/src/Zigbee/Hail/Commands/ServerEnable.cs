/*
 * Builds the ServerEnable hail payload for one destination. The payload is SessionId followed by
 * IsEnabled, both set after construction; if they are left unset, the payload carries 0 and false.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerEnable : ZigbeeHailCommand
    {
        public bool IsEnabled { get; set; }
        public short SessionId { get; set; }

        public ServerEnable(string destinationAddress)
            : base(HailCommandType.ServerEnable, HailPacketFlags.None, destinationAddress)
        { }

        protected override byte[] GetHailData()
        {
            var buffer = new List<byte>();
            buffer.AddRange(SessionId.GetBytes());
            buffer.AddRange(IsEnabled.GetBytes());
            return buffer.ToArray();
        }
    }
}
